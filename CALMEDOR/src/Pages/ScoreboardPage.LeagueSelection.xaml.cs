/*
 * Loads the scoreboard data when the page appears and picks what its bindings point at. The page
 * starts bound to the App. On Loaded it loads the App's CurrentScoreboardsViewModel and then
 * rebinds to it. League selection changes rebind to the same view model, but only once the load
 * has finished. A static builder produces a row template whose bindings all resolve through a
 * Team1Player property on each item.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// Set for the span of LoadData and cleared only after the view model is loaded and bound, so
    /// the selection handler can tell a load is in progress.
    /// </summary>
    private bool isLoadingData = false;

    public ScoreboardPage()
    {
        InitializeComponent();
        BindingContext = (App)Application.Current!;

        // Computed once from the App's ScoreboardCurrentWeek when the page is built, so nothing
        // here updates the label if that week changes later.
        CurrentWeekDateLabel.Text = NFLGameStatusHelpers.GetWeekDateString(((App)Application.Current!).ScoreboardCurrentWeek);

        Loaded += async (s, e) =>
        {
            try
            {
                // Exceptions are caught in this handler because an exception escaping an async
                // void lambda has no caller to observe it.
                await LoadData();
            }
            catch (Exception)
            {
                // LoadData has already logged the error; the page stays bound to the App.
            }
        };
    }
    private async Task LoadData()
    {
        // Set before the first await so selection events raised while the load is pending see it.
        isLoadingData = true;
        try
        {
            var application = (App)Application.Current!;
            var logService = application.LogService;

            logService.LogDebug("ScoreboardPage: LoadData called, loading game data");
            await application.CurrentScoreboardsViewModel.LoadData();

            // Rebinding only after the await means the page's bindings resolve against loaded
            // scoreboard data instead of the App.
            BindingContext = application.CurrentScoreboardsViewModel;
            isLoadingData = false;
        }
        catch (Exception ex)
        {
            var logService = ((App)Application.Current!).LogService;
            logService.LogError(ex, "In ScoreboardPage.LoadData");
            // Rethrown after logging so the Loaded handler's catch decides what happens to the
            // failure.
            throw;
        }
    }

    private void leaguesCombobox_SelectionChanged(object? sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs args)
    {
        // While a load is running, LoadData sets this same context itself once data is ready, so
        // the handler skips the rebind.
        if (!isLoadingData)
        {
            // Update BindingContext to refresh UI with new league's scoreboards
            BindingContext = ((App)Application.Current!).CurrentScoreboardsViewModel;
        }
    }

    // Starting slot layout for the first team's player
    private static DataTemplate CreateTeam1PlayerTemplate()
    {
        // The factory runs once for each realized item, so every row gets its own views.
        return new DataTemplate(() =>
        {
            var statusBar = new BoxView();
            statusBar.SetBinding(BoxView.ColorProperty, "Team1Player.GameStatusColor");

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "Team1Player.Position");
            positionLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            var headshotImage = new Image();
            headshotImage.SetBinding(Image.SourceProperty, "Team1Player.HeadshotImageUrl");

            var nameSpan = new Span();
            nameSpan.SetBinding(Span.TextProperty, "Team1Player.FirstInitialAndLastName");
            nameSpan.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");

            var teamSpan = new Span();
            teamSpan.SetBinding(Span.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");
            teamSpan.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");

            var nameLabel = new Label { FormattedText = new FormattedString() };
            nameLabel.FormattedText.Spans.Add(nameSpan);
            nameLabel.FormattedText.Spans.Add(teamSpan);
            nameLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            var statsLabel = new Label();
            statsLabel.SetBinding(Label.TextProperty, "Team1Player.StatsText");
            statsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            var gameStatusLabel = new Label();
            gameStatusLabel.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");

            var fantasyPointsLabel = new Label();
            fantasyPointsLabel.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
            fantasyPointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

            var detailsStack = new VerticalStackLayout();
            detailsStack.Children.Add(nameLabel);
            detailsStack.Children.Add(statsLabel);
            detailsStack.Children.Add(gameStatusLabel);

            // The fourth column is Star, so the details stack takes the leftover width and pushes
            // the fantasy points to the right edge.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            grid.Add(statusBar, 0, 0);
            grid.Add(positionLabel, 1, 0);
            grid.Add(headshotImage, 2, 0);
            grid.Add(detailsStack, 3, 0);
            grid.Add(fantasyPointsLabel, 4, 0);

            return grid;
        });
    }
}

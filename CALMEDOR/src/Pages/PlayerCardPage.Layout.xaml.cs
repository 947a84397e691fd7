/*
 * Builds the player card page's visual tree in code: a header bar, a details panel, a Stats/News
 * tab row and a stats section, stacked top to bottom inside one ScrollView that becomes the page
 * Content. Almost every property is bound by a path string, so values flow from the page's
 * BindingContext, read as a PlayerCardPageViewModel whose PlayerCardVM member holds the player and
 * team data. Two static helpers build a single bound label and a two-button tab row with underline
 * bars. The five position stacks are fields rather than locals, so they stay reachable after the
 * builder has bound and placed them.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class PlayerCardPage : ContentPage
{
    /// <summary>
    /// One stack per position, created with the page instance and added to the stats section by
    /// BuildPlayerCardLayout.
    /// </summary>
    private readonly VerticalStackLayout StackLayout_QB_Rows = new(), StackLayout_RB_Rows = new(), StackLayout_WR_TE_Rows = new(), StackLayout_K_Rows = new(), StackLayout_DST_Rows = new();

    /// <summary>
    /// Only the appearing behavior names a source, so every other binding resolves against whatever
    /// BindingContext the page has now or gets later. Paths starting with PlayerCardVM read from
    /// that nested object, and the rest read from the view model itself.
    /// </summary>
    private void BuildPlayerCardLayout()
    {
        var statusBarBehavior = new StatusBarBehavior();
        // Uses the same path as the header background, so the status bar and header change color
        // together.
        statusBarBehavior.SetBinding(StatusBarBehavior.StatusBarColorProperty, "PlayerCardVM.NFLTeamPrimaryColor");
        this.Behaviors.Add(statusBarBehavior);

        var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
        // Behaviors do not inherit the page's BindingContext, so it is copied from the page here.
        // Without it, the command binding below has no source, and Appearing would invoke nothing.
        appearingBehavior.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(this.BindingContext), source: this));
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(PlayerCardPageViewModel.AppearingCommand));
        this.Behaviors.Add(appearingBehavior);

        // The logo and close button take their own width, and the player name gets whatever width
        // remains.
        var header = new Grid
        {
            Padding = 10,
            ColumnSpacing = 10,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            }
        };
        header.SetBinding(VisualElement.BackgroundColorProperty, "PlayerCardVM.NFLTeamPrimaryColor");

        var teamLogo = new Image { HeightRequest = 40, WidthRequest = 40 };
        teamLogo.SetBinding(Image.SourceProperty, "PlayerCardVM.NFLTeamLogoImageUrl");
        // Grid.Add takes the column first, then the row, so this puts the logo in column 0 of the
        // single row.
        header.Add(teamLogo, 0, 0);

        var headerName = new Label { VerticalOptions = LayoutOptions.Center };
        headerName.SetBinding(Label.TextProperty, "PlayerCardVM.PlayerFullName");
        header.Add(headerName, 1, 0);

        var closeButton = new Button { Text = "X" };
        closeButton.SetBinding(Button.CommandProperty, nameof(PlayerCardPageViewModel.CloseCommand));
        header.Add(closeButton, 2, 0);

        var details = new Grid
        {
            Padding = 10,
            ColumnSpacing = 10,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            }
        };
        details.SetBinding(VisualElement.BackgroundColorProperty, "PlayerCardVM.NFLTeamSecondaryColor");

        var headshot = new Image { HeightRequest = 100, WidthRequest = 100 };
        headshot.SetBinding(Image.SourceProperty, "PlayerCardVM.HeadshotImageUrl");
        // Screen readers announce the headshot using the player's full name.
        headshot.SetBinding(SemanticProperties.DescriptionProperty, "PlayerCardVM.PlayerFullName");
        details.Add(headshot, 0, 0);

        // Four text labels and the watchlist button stack in the star column beside the headshot.
        var info = new VerticalStackLayout { Spacing = 4 };
        info.Add(CreateBoundLabel("PlayerCardVM.OwnedByFantasyTeamName"));
        info.Add(CreateBoundLabel("PlayerCardVM.YtdAvgFP"));
        info.Add(CreateBoundLabel("PlayerCardVM.ByeWeek"));
        info.Add(CreateBoundLabel("PlayerCardVM.OwnedPercentageFormatted"));

        var watchlistButton = new Button();
        watchlistButton.SetBinding(Button.TextProperty, nameof(PlayerCardPageViewModel.WatchlistText));
        // The style comes from the view model, so the button's look can change with watchlist
        // state without touching this layout.
        watchlistButton.SetBinding(NavigableElement.StyleProperty, nameof(PlayerCardPageViewModel.WatchlistButtonStyle));
        watchlistButton.SetBinding(Button.CommandProperty, nameof(PlayerCardPageViewModel.WatchlistPlayerCommand));
        info.Add(watchlistButton);
        details.Add(info, 1, 0);

        // Each tab's command, style and underline visibility are bound to the view model, which
        // decides which tab looks selected.
        var tabs = CreateTabRow(
            "Stats",
            nameof(PlayerCardPageViewModel.ShowPlayerStatsCommand),
            nameof(PlayerCardPageViewModel.StatsButtonStyle),
            "News",
            nameof(PlayerCardPageViewModel.ShowPlayerNewsCommand),
            nameof(PlayerCardPageViewModel.NewsButtonStyle),
            nameof(PlayerCardPageViewModel.StatsUnderlineVisible),
            nameof(PlayerCardPageViewModel.NewsUnderlineVisible));

        var statsSection = new VerticalStackLayout();
        // When ShowStats is false, this hides the season tabs and all five position stacks
        // together.
        statsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(PlayerCardPageViewModel.ShowStats));

        var seasonTabs = CreateTabRow(
            "Current Season",
            nameof(PlayerCardPageViewModel.ShowCurrentSeasonStatsCommand),
            nameof(PlayerCardPageViewModel.CurrentSeasonStatsButtonStyle),
            "Previous Season",
            nameof(PlayerCardPageViewModel.ShowPreviousSeasonStatsCommand),
            nameof(PlayerCardPageViewModel.PreviousSeasonStatsButtonStyle),
            nameof(PlayerCardPageViewModel.CurrentSeasonStatsUnderlineVisible),
            nameof(PlayerCardPageViewModel.PreviousSeasonStatsUnderlineVisible));
        statsSection.Add(seasonTabs);

        // Each position's rows come from PlayerStats into its own named stack, which
        // ApplyStatsRowBindings templates and shows only for that position.
        foreach (var statRows in new[] { StackLayout_QB_Rows, StackLayout_RB_Rows, StackLayout_WR_TE_Rows, StackLayout_K_Rows, StackLayout_DST_Rows })
        {
            // All five stacks get the same PlayerStats list as their items.
            statRows.SetBinding(BindableLayout.ItemsSourceProperty, nameof(PlayerCardPageViewModel.PlayerStats));
            statsSection.Add(statRows);
        }

        // Items appear top to bottom in the order they are listed, and the ScrollView lets long
        // stat lists scroll.
        this.Content = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                header,
                details,
                tabs,
                statsSection
            }
        };
    }

    /// <summary>
    /// The path is relative to the BindingContext and uses no converter or format, so the label
    /// shows the value's default text form.
    /// </summary>
    private static Label CreateBoundLabel(string path)
    {
        var label = new Label();
        label.SetBinding(Label.TextProperty, path);
        return label;
    }

    /// <summary>
    /// Two equal star columns, one button each. The underline paths come last in the parameter
    /// list, not next to their buttons' text, command and style.
    /// </summary>
    private static Grid CreateTabRow(
        string firstText,
        string firstCommandPath,
        string firstStylePath,
        string secondText,
        string secondCommandPath,
        string secondStylePath,
        string firstUnderlinePath,
        string secondUnderlinePath)
    {
        var row = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            }
        };

        var firstButton = new Button { Text = firstText };
        firstButton.SetBinding(Button.CommandProperty, firstCommandPath);
        firstButton.SetBinding(NavigableElement.StyleProperty, firstStylePath);
        row.Add(firstButton, 0, 0);

        var secondButton = new Button { Text = secondText };
        secondButton.SetBinding(Button.CommandProperty, secondCommandPath);
        secondButton.SetBinding(NavigableElement.StyleProperty, secondStylePath);
        row.Add(secondButton, 1, 0);

        // Shares cell 0 with the first button and is added after it, so it draws over the button's
        // bottom edge as a 2-unit bar.
        var firstUnderline = new BoxView { HeightRequest = 2, VerticalOptions = LayoutOptions.End };
        firstUnderline.SetBinding(VisualElement.IsVisibleProperty, firstUnderlinePath);
        row.Add(firstUnderline, 0, 0);

        // Each underline's visibility is bound on its own, so the view model must keep the two in
        // step.
        var secondUnderline = new BoxView { HeightRequest = 2, VerticalOptions = LayoutOptions.End };
        secondUnderline.SetBinding(VisualElement.IsVisibleProperty, secondUnderlinePath);
        row.Add(secondUnderline, 1, 0);

        return row;
    }
}

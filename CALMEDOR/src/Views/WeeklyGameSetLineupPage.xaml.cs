/*
 * Builds the weekly lineup screen in code and wires every control to a view model by binding path.
 * Nothing here sets a BindingContext, so the paths resolve only once one is assigned to the page.
 * The expected context is a WeeklyGameSetLineupViewModel. Page appearance and each button or tap
 * are routed to its commands. The layout stacks a league navigation bar, action buttons, team
 * details, import/export buttons, a busy indicator and the lineup list, in that order.
 */
using CALMEDOR.Shared.Enums;
using CALMEDOR.ViewModels;
using MvvmHelpers.Commands;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class WeeklyGameSetLineupPage : ContentPage
    {
        public WeeklyGameSetLineupPage()
        {
            InitializeComponent();
            // BuildLayout runs after InitializeComponent and ends by assigning Content, so any
            // content loaded from XAML is replaced by the code-built tree.
            BuildLayout();
        }

        private void BuildLayout()
        {
            // Turns the page's own Appearing event into a call to PageAppearingCommand, which
            // keeps appearance handling in the view model instead of an override here.
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(WeeklyGameSetLineupViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            var previousLeagueButton = new Button { Text = "<" };
            previousLeagueButton.SetBinding(Button.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ShowPreviousLeagueCommand));

            // The header groups the league description and the arrow between the previous and next
            // buttons. CenterAndExpand lets it take the spare width so the two arrows sit at the
            // edges.
            var leagueHeader = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.CenterAndExpand };
            var leagueHeaderTap = new TapGestureRecognizer();
            // The same ShowLeaguesModalCommand is bound on the header and on each of its two
            // labels. A tap on the text, the arrow or the gap between them therefore opens the
            // league picker.
            leagueHeaderTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ShowLeaguesModalCommand));
            leagueHeader.GestureRecognizers.Add(leagueHeaderTap);

            var leagueDescriptionLabel = new Label { VerticalOptions = LayoutOptions.Center };
            // Dotted path strings, unlike the nameof bindings, are not checked by the compiler.
            // Renaming ViewingLeague or its members breaks this binding silently, and the label
            // shows nothing.
            leagueDescriptionLabel.SetBinding(Label.TextProperty, "ViewingLeague.NavLeagueTeamDescription");
            var leagueDescriptionTap = new TapGestureRecognizer();
            leagueDescriptionTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ShowLeaguesModalCommand));
            leagueDescriptionLabel.GestureRecognizers.Add(leagueDescriptionTap);

            var leaguesArrowLabel = new Label { Text = "▼", VerticalOptions = LayoutOptions.Center };
            var leaguesArrowTap = new TapGestureRecognizer();
            leaguesArrowTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ShowLeaguesModalCommand));
            leaguesArrowLabel.GestureRecognizers.Add(leaguesArrowTap);

            leagueHeader.Children.Add(leagueDescriptionLabel);
            leagueHeader.Children.Add(leaguesArrowLabel);

            var nextLeagueButton = new Button { Text = ">" };
            nextLeagueButton.SetBinding(Button.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ShowNextLeagueCommand));

            var navigationBar = new StackLayout { Orientation = StackOrientation.Horizontal };
            navigationBar.Children.Add(previousLeagueButton);
            navigationBar.Children.Add(leagueHeader);
            navigationBar.Children.Add(nextLeagueButton);

            var liveScoringButton = new Button { Text = "Live Scoring" };
            liveScoringButton.SetBinding(Button.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ShowLiveScoringCommand));

            var leagueButton = new Button { Text = "League" };
            leagueButton.SetBinding(Button.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ShowLeagueCommand));

            var actionsBar = new StackLayout { Orientation = StackOrientation.Horizontal };
            actionsBar.Children.Add(liveScoringButton);
            actionsBar.Children.Add(leagueButton);

            var teamLogoImage = new Image { WidthRequest = 50, HeightRequest = 50 };
            // These three bindings read through ViewingLeagueTeamDetails. While that property is
            // null they show no logo or text rather than failing.
            teamLogoImage.SetBinding(Image.SourceProperty, "ViewingLeagueTeamDetails.TeamLogoImageUrl");

            var teamNameLabel = new Label { FontAttributes = FontAttributes.Bold };
            teamNameLabel.SetBinding(Label.TextProperty, "ViewingLeagueTeamDetails.TeamName");

            var ownerNameLabel = new Label();
            ownerNameLabel.SetBinding(Label.TextProperty, "ViewingLeagueTeamDetails.OwnerDisplayName");

            var teamNames = new StackLayout { VerticalOptions = LayoutOptions.Center };
            teamNames.Children.Add(teamNameLabel);
            teamNames.Children.Add(ownerNameLabel);

            var teamInfo = new StackLayout { Orientation = StackOrientation.Horizontal };
            teamInfo.Children.Add(teamLogoImage);
            teamInfo.Children.Add(teamNames);

            var importLineupButton = new Button { Text = "Import Lineup" };
            importLineupButton.SetBinding(Button.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ImportLineupCommand));

            var exportLineupButton = new Button { Text = "Export Lineup" };
            exportLineupButton.SetBinding(Button.CommandProperty, nameof(WeeklyGameSetLineupViewModel.ExportLineupCommand));

            var lineupButtons = new StackLayout { Orientation = StackOrientation.Horizontal };
            lineupButtons.Children.Add(importLineupButton);
            lineupButtons.Children.Add(exportLineupButton);

            var busyIndicator = new ActivityIndicator();
            // IsBusy drives both IsRunning and IsVisible. The spinner animates and takes space
            // only while the view model reports work in progress.
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(WeeklyGameSetLineupViewModel.IsBusy));
            busyIndicator.SetBinding(IsVisibleProperty, nameof(WeeklyGameSetLineupViewModel.IsBusy));

            // FillAndExpand on the last child gives the list all remaining vertical space beneath
            // the fixed header rows.
            var lineupList = new ListView { VerticalOptions = LayoutOptions.FillAndExpand };
            lineupList.SetBinding(ListView.ItemsSourceProperty, nameof(WeeklyGameSetLineupViewModel.Lineup));
            // Each item of Lineup is rendered with the template from CreateLineupSlotTemplate.
            lineupList.ItemTemplate = CreateLineupSlotTemplate();

            var content = new StackLayout();
            content.Children.Add(navigationBar);
            content.Children.Add(actionsBar);
            content.Children.Add(teamInfo);
            content.Children.Add(lineupButtons);
            content.Children.Add(busyIndicator);
            content.Children.Add(lineupList);

            Content = content;
        }
    }
}

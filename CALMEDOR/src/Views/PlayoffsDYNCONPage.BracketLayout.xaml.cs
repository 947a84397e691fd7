/*
 * Builds the playoffs page in code, binding controls by property name to its binding context.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffsDYNCONPage : ContentPage
    {
        public PlayoffsDYNCONPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tapping the match frame passes Match1 itself to ShowMatchupCommand.
        /// </summary>
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(PlayoffsDYNCONViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            // Header navigation
            var backButton = new Button { Text = "Back" };
            backButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONViewModel.BackCommand));

            var rosterButton = new Button { Text = "Roster" };
            rosterButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONViewModel.ShowRosterCommand));

            var liveScoringButton = new Button { Text = "Live Scoring" };
            liveScoringButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONViewModel.ShowLiveScoringCommand));

            var leagueButton = new Button { Text = "League" };
            leagueButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONViewModel.ShowLeagueCommand));

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { backButton, rosterButton, liveScoringButton, leagueButton }
            };

            // Week navigation
            var previousWeekButton = new Button { Text = "<" };
            previousWeekButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONViewModel.ShowPreviousWeekCommand));

            var weekLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
            weekLabel.SetBinding(Label.TextProperty, nameof(PlayoffsDYNCONViewModel.ViewingWeek), stringFormat: "Week {0}");

            var nextWeekButton = new Button { Text = ">" };
            nextWeekButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONViewModel.ShowNextWeekCommand));

            var weekNavigation = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Children = { previousWeekButton, weekLabel, nextWeekButton }
            };

            // Leaderboard tabs
            var championshipButton = new Button { Text = "Championship" };
            championshipButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONViewModel.ShowChampionshipLeaderboardCommand));
            championshipButton.SetBinding(StyleProperty, nameof(PlayoffsDYNCONViewModel.ChampionshipLeaderboardButtonStyle));

            var consolationButton = new Button { Text = "Consolation" };
            consolationButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONViewModel.ShowConsolationLeaderboardCommand));
            consolationButton.SetBinding(StyleProperty, nameof(PlayoffsDYNCONViewModel.ConsolationLeaderboardButtonStyle));

            var championshipUnderline = new BoxView { HeightRequest = 2 };
            championshipUnderline.SetBinding(IsVisibleProperty, nameof(PlayoffsDYNCONViewModel.ChampionshipLeaderboardUnderlineVisible));

            var consolationUnderline = new BoxView { HeightRequest = 2 };
            consolationUnderline.SetBinding(IsVisibleProperty, nameof(PlayoffsDYNCONViewModel.ConsolationLeaderboardUnderlineVisible));

            var tabs = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            tabs.Children.Add(new StackLayout { Children = { championshipButton, championshipUnderline } }, 0, 0);
            tabs.Children.Add(new StackLayout { Children = { consolationButton, consolationUnderline } }, 1, 0);

            // Championship leaderboard section
            var championshipTeamsList = new CollectionView();
            championshipTeamsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(PlayoffsDYNCONViewModel.ChampionshipLeaderboardTeams));

            var autoQualifiedHeadingLabel = new Label();
            autoQualifiedHeadingLabel.SetBinding(Label.TextProperty, nameof(PlayoffsDYNCONViewModel.AutoQualifiedOrEliminatedTeamsHeadingLabel));

            var autoQualifyingTeamsList = new CollectionView();
            autoQualifyingTeamsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(PlayoffsDYNCONViewModel.AutoQualifyingEliminatedTeams));

            var championshipSection = new StackLayout
            {
                Children = { championshipTeamsList, autoQualifiedHeadingLabel, autoQualifyingTeamsList }
            };
            championshipSection.SetBinding(IsVisibleProperty, nameof(PlayoffsDYNCONViewModel.ShowChampionshipLeaderboardSection));

            // Consolation bracket section
            var match1Label = new Label();
            match1Label.SetBinding(Label.TextProperty, nameof(PlayoffsDYNCONViewModel.Match1Label));

            var team1SeedingLabel = new Label();
            team1SeedingLabel.SetBinding(Label.TextProperty, "Match1.Team1Seeding");

            var team1NameLabel = new Label();
            team1NameLabel.SetBinding(Label.TextProperty, "Match1.Team1TeamName");
            team1NameLabel.SetBinding(StyleProperty, "Match1.Team1Style");

            var team1PointsLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            team1PointsLabel.SetBinding(IsVisibleProperty, "Match1.DisplayPoints");
            team1PointsLabel.SetBinding(Label.TextProperty, "Match1.Team1Points");
            team1PointsLabel.SetBinding(StyleProperty, "Match1.Team1Style");

            var team2SeedingLabel = new Label();
            team2SeedingLabel.SetBinding(Label.TextProperty, "Match1.Team2Seeding");

            var team2NameLabel = new Label();
            team2NameLabel.SetBinding(Label.TextProperty, "Match1.Team2TeamName");
            team2NameLabel.SetBinding(StyleProperty, "Match1.Team2Style");

            var team2PointsLabel = new Label { HorizontalTextAlignment = TextAlignment.End };
            team2PointsLabel.SetBinding(IsVisibleProperty, "Match1.DisplayPoints");
            team2PointsLabel.SetBinding(Label.TextProperty, "Match1.Team2Points");
            team2PointsLabel.SetBinding(StyleProperty, "Match1.Team2Style");

            var match1Grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            match1Grid.Children.Add(team1SeedingLabel, 0, 0);
            match1Grid.Children.Add(team1NameLabel, 1, 0);
            match1Grid.Children.Add(team1PointsLabel, 2, 0);
            match1Grid.Children.Add(team2SeedingLabel, 0, 1);
            match1Grid.Children.Add(team2NameLabel, 1, 1);
            match1Grid.Children.Add(team2PointsLabel, 2, 1);

            var match1Tap = new TapGestureRecognizer();
            match1Tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PlayoffsDYNCONViewModel.ShowMatchupCommand));
            match1Tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(PlayoffsDYNCONViewModel.Match1));

            var match1Frame = new Frame { Content = match1Grid };
            match1Frame.GestureRecognizers.Add(match1Tap);

            var consolationSection = new StackLayout
            {
                Children = { match1Label, match1Frame }
            };
            consolationSection.SetBinding(IsVisibleProperty, nameof(PlayoffsDYNCONViewModel.ShowConsolationLeaderboardSection));

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children = { header, weekNavigation, tabs, championshipSection, consolationSection }
                }
            };
        }
    }
}

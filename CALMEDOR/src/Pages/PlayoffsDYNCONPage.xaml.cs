using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

#if __ANDROID__
using Android.Content;
#endif

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffsDYNCONPage : Microsoft.Maui.Controls.ContentPage
    {
        /// <summary>
        /// Builds the page in code, as Playoffs4T2WPage does: the championship leaderboard, and the
        /// consolation bracket's matches and byes of the viewed week.
        /// </summary>
        private void InitializeComponent()
        {
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.AppearingCommand));
            appearingBehavior.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));
            Behaviors.Add(appearingBehavior);

            var backButton = new Button { Text = "Back" };
            backButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.BackCommand));

            var rosterButton = new Button { Text = "Roster" };
            rosterButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.ShowRosterCommand));

            var liveScoringButton = new Button { Text = "Live Scoring" };
            liveScoringButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.ShowLiveScoringCommand));

            var leagueButton = new Button { Text = "League" };
            leagueButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.ShowLeagueCommand));

            var previousWeekButton = new Button { Text = "<" };
            previousWeekButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.ShowPreviousWeekCommand));

            var viewingWeekLabel = new Label();
            viewingWeekLabel.SetBinding(Label.TextProperty, nameof(PlayoffsDYNCONPageViewModel.ViewingWeek));

            var nextWeekButton = new Button { Text = ">" };
            nextWeekButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.ShowNextWeekCommand));

            var championshipButton = new Button { Text = "Championship" };
            championshipButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.ShowChampionshipLeaderboardCommand));
            championshipButton.SetBinding(StyleProperty, nameof(PlayoffsDYNCONPageViewModel.ChampionshipLeaderboardButtonStyle));

            var consolationButton = new Button { Text = "Consolation" };
            consolationButton.SetBinding(Button.CommandProperty, nameof(PlayoffsDYNCONPageViewModel.ShowConsolationLeaderboardCommand));
            consolationButton.SetBinding(StyleProperty, nameof(PlayoffsDYNCONPageViewModel.ConsolationLeaderboardButtonStyle));

            // Each leaderboard row is one team; a tap opens that team's scoreboard.
            var leaderboardList = new CollectionView
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    var teamNameLabel = new Label();
                    teamNameLabel.SetBinding(Label.TextProperty, nameof(FFPCVPLeaderboardItemForMobile.TeamName));
                    var totalPointsLabel = new Label();
                    totalPointsLabel.SetBinding(Label.TextProperty, nameof(FFPCVPLeaderboardItemForMobile.TotalPointsDecimal));
                    var tap = new TapGestureRecognizer();
                    tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(PlayoffsDYNCONPageViewModel.ShowTeamScoreboardCommand),
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffsDYNCONPageViewModel))));
                    tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                    var row = new HorizontalStackLayout { Children = { teamNameLabel, totalPointsLabel } };
                    row.GestureRecognizers.Add(tap);
                    return row;
                })
            };
            leaderboardList.SetBinding(ItemsView.ItemsSourceProperty, nameof(PlayoffsDYNCONPageViewModel.ChampionshipLeaderboardTeams));

            var autoQualifiedHeading = new Label();
            autoQualifiedHeading.SetBinding(Label.TextProperty, nameof(PlayoffsDYNCONPageViewModel.AutoQualifiedOrEliminatedTeamsHeadingLabel));
            var autoQualifiedList = new CollectionView { ItemTemplate = CreateTeamNameTemplate(nameof(FFPCVPLeaderboardItemForMobile.TeamName)) };
            autoQualifiedList.SetBinding(ItemsView.ItemsSourceProperty, nameof(PlayoffsDYNCONPageViewModel.AutoQualifyingEliminatedTeams));

            var championshipSection = new VerticalStackLayout { Children = { leaderboardList, autoQualifiedHeading, autoQualifiedList } };
            championshipSection.SetBinding(IsVisibleProperty, nameof(PlayoffsDYNCONPageViewModel.ShowChampionshipLeaderboardSection));

            var match3 = Playoffs4T2WPage.CreateMatchView(nameof(PlayoffsDYNCONPageViewModel.Match3Label), nameof(PlayoffsDYNCONPageViewModel.Match3));
            match3.SetBinding(IsVisibleProperty, nameof(PlayoffsDYNCONPageViewModel.ShowMatchup3));

            var byeWeeksList = new CollectionView { ItemTemplate = CreateTeamNameTemplate(nameof(PlayoffMatch.Team1TeamName)) };
            byeWeeksList.SetBinding(ItemsView.ItemsSourceProperty, nameof(PlayoffsDYNCONPageViewModel.ByeWeeksMatchups));
            byeWeeksList.SetBinding(IsVisibleProperty, nameof(PlayoffsDYNCONPageViewModel.ShowConsolationBracketByeWeekSection));

            var consolationSection = new VerticalStackLayout
            {
                Children =
                {
                    Playoffs4T2WPage.CreateMatchView(nameof(PlayoffsDYNCONPageViewModel.Match1Label), nameof(PlayoffsDYNCONPageViewModel.Match1)),
                    Playoffs4T2WPage.CreateMatchView(nameof(PlayoffsDYNCONPageViewModel.Match2Label), nameof(PlayoffsDYNCONPageViewModel.Match2)),
                    match3,
                    byeWeeksList
                }
            };
            consolationSection.SetBinding(IsVisibleProperty, nameof(PlayoffsDYNCONPageViewModel.ShowConsolationLeaderboardSection));

            Content = new ScrollView
            {
                Content = new VerticalStackLayout
                {
                    Children =
                    {
                        new HorizontalStackLayout { Children = { backButton, rosterButton, liveScoringButton, leagueButton } },
                        new HorizontalStackLayout { Children = { previousWeekButton, viewingWeekLabel, nextWeekButton } },
                        new HorizontalStackLayout { Children = { championshipButton, consolationButton } },
                        championshipSection,
                        consolationSection
                    }
                }
            };
        }

        private static DataTemplate CreateTeamNameTemplate(string teamNamePath)
        {
            return new DataTemplate(() =>
            {
                var teamNameLabel = new Label();
                teamNameLabel.SetBinding(Label.TextProperty, teamNamePath);
                return teamNameLabel;
            });
        }
    }
}

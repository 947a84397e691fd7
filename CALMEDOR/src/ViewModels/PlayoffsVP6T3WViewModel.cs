/*
 * Drives a playoff page covering NFL weeks 15 to 17. Each time the page appears, it checks network
 * access and watches for connectivity changes. It then loads league and playoff data from the web
 * API service, pulls the viewed week into the 15–17 range, and calls Refresh. Refresh splits the
 * championship bracket leaderboard into two bound lists whose contents depend on that week. The
 * week commands move within that range and call Refresh again, and the other commands navigate
 * through Shell routes.
 */
using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class PlayoffsVP6T3WViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts true so the offline state stays hidden until Appearing checks real access.
        /// </summary>
        bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound is derived from the same field and has no setter of
                // its own, so raising its change here keeps bindings on both properties in step.
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        public bool NetworkConnectionNotFound { get => !networkConnectionFound; }

        string autoQualifiedOrEliminatedTeamsHeadingLabel;
        public string AutoQualifiedOrEliminatedTeamsHeadingLabel { get => autoQualifiedOrEliminatedTeamsHeadingLabel; set => SetProperty(ref autoQualifiedOrEliminatedTeamsHeadingLabel, value); }

        /// <summary>
        /// Holds the teams under the secondary heading: auto-qualified teams in week 15, eliminated
        /// teams in weeks 16 and 17. Refresh changes its contents with ReplaceRange instead of
        /// assigning a new collection, so bindings keep the same instance.
        /// </summary>
        public ObservableRangeCollection<FFPCVPLeaderboardItemForMobile> AutoQualifyingEliminatedTeams { get; set; }
        public ObservableRangeCollection<FFPCVPLeaderboardItemForMobile> ChampionshipLeaderboardTeams { get; set; }
        string match1Label;
        string match2Label;
        string match3Label;
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand ShowRosterCommand { get; }
        public AsyncCommand ShowLiveScoringCommand { get; }
        public AsyncCommand ShowLeagueCommand { get; }
        public AsyncCommand ShowPreviousWeekCommand { get; }
        public AsyncCommand ShowNextWeekCommand { get; }
        public AsyncCommand<FFPCVPLeaderboardItemForMobile> ShowTeamScoreboardCommand { get; }

        LeagueDetailsVMForMobile ViewingLeagueDetails;
        /// <summary>
        /// Zero means no week has been chosen yet, which Appearing takes as the current NFL week.
        /// </summary>
        int viewingWeek;

        public PlayoffsVP6T3WViewModel()
        {
            Title = "Playoffs";
            AutoQualifyingEliminatedTeams = new ObservableRangeCollection<FFPCVPLeaderboardItemForMobile>();
            ChampionshipLeaderboardTeams = new ObservableRangeCollection<FFPCVPLeaderboardItemForMobile>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            ShowRosterCommand = new AsyncCommand(ShowRoster);
            ShowLiveScoringCommand = new AsyncCommand(ShowLiveScoring);
            ShowLeagueCommand = new AsyncCommand(ShowLeague);
            ShowPreviousWeekCommand = new AsyncCommand(ShowPreviousWeek);
            ShowNextWeekCommand = new AsyncCommand(ShowNextWeek);
            ShowTeamScoreboardCommand = new AsyncCommand<FFPCVPLeaderboardItemForMobile>(ShowTeamScoreboard);
        }

        async Task Appearing()
        {
            NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            // Removing the handler before adding it leaves exactly one subscription, even though
            // Appearing runs every time the page shows. Without the removal, each connectivity
            // change would call Refresh once per earlier appearance.
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));

            // The default applies only while the week is unset, so a week the user moved to is
            // kept when the page appears again. The two checks below clamp it, for example
            // App.nflWeek 12 becomes 15 and 18 becomes 17.
            if (ViewingWeek == 0)
            {
                ViewingWeek = App.nflWeek;
            }

            if (ViewingWeek > 17)
            {
                ViewingWeek = 17;
            }

            if (ViewingWeek < 15)
            {
                ViewingWeek = 15;
            }

            // The playoff data is fetched once the week is settled, and Refresh builds both lists
            // from it.
            LeaguePlayoffsVM = await CALMEDORWebAPIService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(App.ltuid, App.sessionID));
            await Refresh();
        }

        void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            // Regaining internet sets the flag and rebuilds the lists. Losing it only clears the
            // flag and leaves the lists as they were.
            if (e.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                Refresh();
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }

        async Task Refresh()
        {
            // Gated on the flag kept by Appearing and the connectivity handler. While offline,
            // both lists keep their previous contents.
            if (!networkConnectionFound)
            {
                return;
            }

            // Stamps each item with the viewed week so its displayed figures follow the week being
            // shown.
            foreach (var leaderboardItem in LeaguePlayoffsVM.ChampionshipBracketLeaderboard)
                leaderboardItem.DisplayWeek = ViewingWeek;

            switch (ViewingWeek)
            {
                // Teams marked "Q" for week 15 go to the secondary list. The rest are sorted by
                // WK15PointsDecimal in descending order, because the comparison runs y against x.
                // For example, 98.0, 120.5 and 101.2 become 120.5, 101.2, 98.0.
                case 15:
                    //League Playoffs
                    ShowChampionshipLeaderboardWeekPointsColumn = false;
                    var topLeaderboardTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points != "Q");
                    topLeaderboardTeams.Sort(delegate (FFPCVPLeaderboardItemForMobile x, FFPCVPLeaderboardItemForMobile y)
                    {
                        return y.WK15PointsDecimal.CompareTo(x.WK15PointsDecimal);
                    });
                    ChampionshipLeaderboardTeams.ReplaceRange(topLeaderboardTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "AUTO-QUALIFIED FOR WEEK 16 AND 17";
                    var qualifiedTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points == "Q");
                    AutoQualifyingEliminatedTeams.ReplaceRange(qualifiedTeams);
                    break;
                // Teams marked "E" in WK16Points are listed as eliminated, and the rest keep the
                // order the service returned. A week outside 15–17 matches no case and leaves both
                // lists unchanged.
                case 16:
                    ShowChampionshipLeaderboardWeekPointsColumn = true;
                    var middleLeaderboardTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                    ChampionshipLeaderboardTeams.ReplaceRange(middleLeaderboardTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "ELIMINATED WEEK 15";
                    var eliminatedTeams1 = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                    AutoQualifyingEliminatedTeams.ReplaceRange(eliminatedTeams1);
                    break;
                case 17:
                    ShowChampionshipLeaderboardWeekPointsColumn = true;
                    var bottomLeaderboardTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");

                    ChampionshipLeaderboardTeams.ReplaceRange(bottomLeaderboardTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "ELIMINATED WEEK 15";
                    var eliminatedTeams2 = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                    AutoQualifyingEliminatedTeams.ReplaceRange(eliminatedTeams2);
                    break;
            }
        }

        async Task Back()
        {
            // ".." pops one level back in the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }

        async Task ShowRoster()
        {
            var viewingRosterRoute = "SetLineupPage";
            await Shell.Current.GoToAsync(viewingRosterRoute);
        }

        async Task ShowLiveScoring()
        {
            var viewingLiveScoringRoute = "ScoreboardPage";
            await Shell.Current.GoToAsync(viewingLiveScoringRoute);
        }

        async Task ShowLeague()
        {
            var viewingLeagueRoute = "LeagueMenuPage";
            await Shell.Current.GoToAsync(viewingLeagueRoute);
        }

        async Task ShowPreviousWeek()
        {
            // The lower bound of 15 matches the clamp in Appearing.
            if (ViewingWeek > 15)
            {
                ViewingWeek -= 1;
                await Refresh();
            }
        }

        async Task ShowNextWeek()
        {
            // The upper bound is the current NFL week clamped to 15–17, so the user cannot step
            // past the week in progress. For example, nflWeek 16 allows weeks 15 and 16, and
            // nflWeek 20 allows up to 17.
            var currentListingWeek = App.nflWeek;
            if (App.nflWeek > 17)
            {
                currentListingWeek = 17;
            }
            else if (App.nflWeek < 15)
            {
                currentListingWeek = 15;
            }

            if (ViewingWeek < currentListingWeek)
            {
                ViewingWeek += 1;
                await Refresh();
            }
        }

        async Task ShowTeamScoreboard(FFPCVPLeaderboardItemForMobile leaderboardItem)
        {
            // This check runs before the null check, so before week 15 any tap shows the alert,
            // even without a selected item.
            if (App.nflWeek < 15)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("View Scoreboard", "The scoreboard is not available until the league playoffs start in week 15", "OK");
                return;
            }

            if (leaderboardItem == null)
                return;

            // An absolute route under MyTeamsPage that passes the viewed week and team as query
            // values. For week 16 and team 42 it ends in "?ViewingWeek=16&ViewingTeamID=42".
            var viewingScoreboardRoute = "//MyTeamsPage/ScoreboardPage?ViewingWeek=" + viewingWeek.ToString() + "&ViewingTeamID=" + leaderboardItem.TeamID.ToString();
            await Shell.Current.GoToAsync(viewingScoreboardRoute);
        }

        private bool showChampionshipLeaderboardWeekPointsColumn;

        /// <summary>
        /// The setter only notifies bindings and does not call Refresh, so every caller that
        /// changes the week calls Refresh itself.
        /// </summary>
        public int ViewingWeek { get => viewingWeek; set => SetProperty(ref viewingWeek, value); }
        public LeaguePlayoffsViewModel LeaguePlayoffsVM { get => leaguePlayoffsVM; set => SetProperty(ref leaguePlayoffsVM, value); }
        private LeaguePlayoffsViewModel leaguePlayoffsVM;

        /// <summary>
        /// Bound visibility flag for the per-week points column. Refresh sets it to false for week
        /// 15 and to true for weeks 16 and 17.
        /// </summary>
        public bool ShowChampionshipLeaderboardWeekPointsColumn { get => showChampionshipLeaderboardWeekPointsColumn; set => SetProperty(ref showChampionshipLeaderboardWeekPointsColumn, value); }
    }
}

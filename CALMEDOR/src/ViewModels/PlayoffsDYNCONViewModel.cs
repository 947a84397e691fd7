/*
 * Backs a playoffs screen for weeks 15 to 17. On appearing it loads league details and the
 * league's playoffs data from the web API and clamps ViewingWeek into that range. Refresh then
 * copies the loaded data into the bindable labels, matches and leaderboard collections for the
 * chosen week. The week navigation commands change ViewingWeek and call Refresh again, so they
 * depend on Appearing having filled LeaguePlayoffsVM first. A connectivity handler keeps
 * networkConnectionFound current, which Refresh checks before doing any work. The remaining
 * commands move between pages through Shell routes or swap styles and visibility flags between the
 * championship and consolation leaderboard tabs.
 */
using MvvmHelpers;
using MvvmHelpers.Commands;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using System;

namespace CALMEDOR.ViewModels
{
    public class PlayoffsDYNCONViewModel : ViewModelBase
    {
        /// <summary>
        /// The setter also raises a change for NetworkConnectionNotFound, because that property is
        /// computed from the same field and has no setter of its own; without this, bindings to the
        /// inverse value would never update.
        /// </summary>
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

        /// <summary>
        /// Heading for the AutoQualifyingEliminatedTeams list; its meaning changes with the week:
        /// auto-qualified teams in week 15, teams eliminated in week 15 when viewing weeks 16 and
        /// 17.
        /// </summary>
        private string autoQualifiedOrEliminatedTeamsHeadingLabel;
        public string AutoQualifiedOrEliminatedTeamsHeadingLabel
        {
            get { return autoQualifiedOrEliminatedTeamsHeadingLabel; }
            set { SetProperty(ref autoQualifiedOrEliminatedTeamsHeadingLabel, value); }
        }

        /// <summary>
        /// The three match labels are set together by Refresh for each week; Match3Label is empty
        /// in weeks 15 and 17, when the third matchup is hidden.
        /// </summary>
        private string match1Label;
        public string Match1Label
        {
            get { return match1Label; }
            set { SetProperty(ref match1Label, value); }
        }

        private string match2Label;
        public string Match2Label
        {
            get { return match2Label; }
            set { SetProperty(ref match2Label, value); }
        }

        private string match3Label;
        public string Match3Label
        {
            get { return match3Label; }
            set { SetProperty(ref match3Label, value); }
        }

        CALMEDOR.Shared.Models.LeagueDetailsVMForMobile ViewingLeagueDetails;

        CALMEDOR.Shared.Models.LeaguePlayoffsViewModel leaguePlayoffsVM;
        public CALMEDOR.Shared.Models.LeaguePlayoffsViewModel LeaguePlayoffsVM
        {
            get
            {
                return leaguePlayoffsVM;
            }
            set
            {
                SetProperty(ref leaguePlayoffsVM, value);
            }
        }

        /// <summary>
        /// Starts at 0 until the first appearance, when Appearing takes it from App.nflWeek and
        /// clamps it to 15..17. The value is kept across later appearances, so returning to the
        /// page keeps the week the user last viewed.
        /// </summary>
        private int viewingWeek;
        public int ViewingWeek
        {
            get
            {
                return viewingWeek;
            }
            set
            {
                SetProperty(ref viewingWeek, value);
            }
        }

        /// <summary>
        /// Same instance for the view model's lifetime; Refresh swaps its contents with
        /// ReplaceRange so bound lists update in place.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<CALMEDOR.Shared.Models.FFPCVPLeaderboardItemForMobile> AutoQualifyingEliminatedTeams { get; set; }

        /// <summary>
        /// Teams still competing in the viewed week, complementary to
        /// AutoQualifyingEliminatedTeams: each Refresh splits ChampionshipBracketLeaderboard
        /// between the two lists with opposite filters.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<CALMEDOR.Shared.Models.FFPCVPLeaderboardItemForMobile> ChampionshipLeaderboardTeams { get; set; }

        private CALMEDOR.Shared.Models.PlayoffMatch match1;
        public CALMEDOR.Shared.Models.PlayoffMatch Match1
        {
            get { return match1; }
            set { SetProperty(ref match1, value); }
        }

        private CALMEDOR.Shared.Models.PlayoffMatch match2;
        public CALMEDOR.Shared.Models.PlayoffMatch Match2
        {
            get { return match2; }
            set { SetProperty(ref match2, value); }
        }

        private CALMEDOR.Shared.Models.PlayoffMatch match3;
        public CALMEDOR.Shared.Models.PlayoffMatch Match3
        {
            get { return match3; }
            set { SetProperty(ref match3, value); }
        }

        /// <summary>
        /// Both tab styles are read from application resources when the view model is constructed,
        /// so those resource keys must already be loaded at that point; the championship tab starts
        /// as the active one.
        /// </summary>
        private Style championshipLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
        public Style ChampionshipLeaderboardButtonStyle
        {
            get { return championshipLeaderboardButtonStyle; }
            set { SetProperty(ref championshipLeaderboardButtonStyle, value); }
        }

        private Style consolationLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        public Style ConsolationLeaderboardButtonStyle
        {
            get { return consolationLeaderboardButtonStyle; }
            set { SetProperty(ref consolationLeaderboardButtonStyle, value); }
        }

        /// <summary>
        /// These four flags start in the championship-tab state and are always switched as a set by
        /// ShowChampionshipLeaderboard and ShowConsolationLeaderboard.
        /// </summary>
        private bool championshipLeaderboardUnderlineVisible = true;
        public bool ChampionshipLeaderboardUnderlineVisible
        {
            get { return championshipLeaderboardUnderlineVisible; }
            set { SetProperty(ref championshipLeaderboardUnderlineVisible, value); }
        }

        private bool consolationLeaderboardUnderlineVisible = false;
        public bool ConsolationLeaderboardUnderlineVisible
        {
            get { return consolationLeaderboardUnderlineVisible; }
            set { SetProperty(ref consolationLeaderboardUnderlineVisible, value); }
        }

        private bool showChampionshipLeaderboardSection = true;
        public bool ShowChampionshipLeaderboardSection
        {
            get { return showChampionshipLeaderboardSection; }
            set { SetProperty(ref showChampionshipLeaderboardSection, value); }
        }

        private bool showConsolationLeaderboardSection = false;
        public bool ShowConsolationLeaderboardSection
        {
            get { return showConsolationLeaderboardSection; }
            set { SetProperty(ref showConsolationLeaderboardSection, value); }
        }

        /// <summary>
        /// Hidden for week 15 and shown for weeks 16 and 17 by Refresh.
        /// </summary>
        private bool showChampionshipLeaderboardWeekPointsColumn = false;
        public bool ShowChampionshipLeaderboardWeekPointsColumn
        {
            get { return showChampionshipLeaderboardWeekPointsColumn; }
            set { SetProperty(ref showChampionshipLeaderboardWeekPointsColumn, value); }
        }

        /// <summary>
        /// Filled only when viewing week 15 with matches 1 and 2; later weeks leave the contents in
        /// place and only hide them through ShowConsolationBracketByeWeekSection.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<CALMEDOR.Shared.Models.PlayoffMatch> ByeWeeksMatchups { get; set; }

        private bool showConsolationBracketByeWeekSection = false;
        public bool ShowConsolationBracketByeWeekSection
        {
            get { return showConsolationBracketByeWeekSection; }
            set { SetProperty(ref showConsolationBracketByeWeekSection, value); }
        }

        /// <summary>
        /// Only week 16 has a third matchup; weeks 15 and 17 set this back to false.
        /// </summary>
        private bool showMatchup3 = false;
        public bool ShowMatchup3
        {
            get { return showMatchup3; }
            set { SetProperty(ref showMatchup3, value); }
        }

        public AsyncCommand PageAppearingCommand { get; }

        public AsyncCommand BackCommand { get; }

        public AsyncCommand ShowRosterCommand { get; }

        public AsyncCommand ShowLiveScoringCommand { get; }

        public AsyncCommand ShowLeagueCommand { get; }

        public AsyncCommand ShowPreviousWeekCommand { get; }

        public AsyncCommand ShowNextWeekCommand { get; }

        public AsyncCommand<CALMEDOR.Shared.Models.PlayoffMatch> ShowMatchupCommand { get; }

        public AsyncCommand<CALMEDOR.Shared.Models.FFPCVPLeaderboardItemForMobile> ShowTeamScoreboardCommand { get; }

        public AsyncCommand ShowChampionshipLeaderboardCommand { get; }

        public AsyncCommand ShowConsolationLeaderboardCommand { get; }

        /// <summary>
        /// Collections and commands are created once here, so bindings keep pointing at the same
        /// instances while Refresh replaces their contents.
        /// </summary>
        public PlayoffsDYNCONViewModel()
        {
            Title = "Playoffs";
            AutoQualifyingEliminatedTeams = new MvvmHelpers.ObservableRangeCollection<CALMEDOR.Shared.Models.FFPCVPLeaderboardItemForMobile>();
            ChampionshipLeaderboardTeams = new MvvmHelpers.ObservableRangeCollection<CALMEDOR.Shared.Models.FFPCVPLeaderboardItemForMobile>();
            ByeWeeksMatchups = new MvvmHelpers.ObservableRangeCollection<CALMEDOR.Shared.Models.PlayoffMatch>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            ShowRosterCommand = new AsyncCommand(ShowRoster);
            ShowLiveScoringCommand = new AsyncCommand(ShowLiveScoring);
            ShowLeagueCommand = new AsyncCommand(ShowLeague);
            ShowPreviousWeekCommand = new AsyncCommand(ShowPreviousWeek);
            ShowNextWeekCommand = new AsyncCommand(ShowNextWeek);
            ShowMatchupCommand = new AsyncCommand<CALMEDOR.Shared.Models.PlayoffMatch>(ShowMatchup);
            ShowTeamScoreboardCommand = new AsyncCommand<CALMEDOR.Shared.Models.FFPCVPLeaderboardItemForMobile>(ShowTeamScoreboard);
            ShowChampionshipLeaderboardCommand = new AsyncCommand(ShowChampionshipLeaderboard);
            ShowConsolationLeaderboardCommand = new AsyncCommand(ShowConsolationLeaderboard);
        }

        private bool networkConnectionFound = true;

        /// <summary>
        /// Runs each time the page appears: it checks connectivity, subscribes to changes, fetches
        /// data, fixes the viewed week and then fills the display through Refresh.
        /// </summary>
        private async Task Appearing()
        {
            // Writes the property, so NetworkConnectionFound and NetworkConnectionNotFound are
            // notified; the value also gates whether Refresh does any work.
            NetworkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet);
            // The connectivity event is static, so removing the handler before adding it keeps
            // repeated appearances from attaching it more than once.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            // The two input models receive App.sessionID and App.ltuid in opposite argument order.
            ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new CALMEDOR.Shared.Models.LeagueDetailsInputModel(App.sessionID, App.ltuid));
            // Clamp examples: with ViewingWeek 0 and App.nflWeek 12, the week becomes 12 and then
            // 15; with App.nflWeek 19 it becomes 17. A week already chosen is only re-clamped.
            if (ViewingWeek == 0)
                ViewingWeek = App.nflWeek;

            if (ViewingWeek > 17)
                ViewingWeek = 17;

            if (ViewingWeek < 15)
                ViewingWeek = 15;

            // Must be assigned before Refresh runs, because Refresh reads its
            // ChampionshipBracketLeaderboard and PlayoffsMatches lists.
            LeaguePlayoffsVM = await CALMEDORWebAPIService.GetLeaguePlayoffsVM(new CALMEDOR.Shared.Models.LeaguePlayoffsInputModel(App.ltuid, App.sessionID));

            await Refresh();
        }

        /// <summary>
        /// Reacts to connectivity changes: on regained internet it loads everything if playoffs
        /// data was never fetched, otherwise it only rebuilds the display; losing access just flips
        /// the flag.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                // Runs from the connectivity event, which returns void, so the load or refresh
                // starts without the handler waiting for it to finish.
                if (LeaguePlayoffsVM == null)
                    Appearing();
                else
                    Refresh();
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }

        /// <summary>
        /// Rebuilds every week-dependent property from the already loaded LeaguePlayoffsVM without
        /// calling the web API; it does nothing while the network flag is false.
        /// </summary>
        private async Task Refresh()
        {
            if (!networkConnectionFound)
                return;

            // DisplayWeek is set on every leaderboard item, including those later placed in the
            // auto-qualified or eliminated list, so each item reports figures for the viewed week.
            foreach (var leaderboardTeam in LeaguePlayoffsVM.ChampionshipBracketLeaderboard)
            {
                leaderboardTeam.DisplayWeek = ViewingWeek;
            }

            switch (ViewingWeek)
            {
                case 15:
                    ShowChampionshipLeaderboardWeekPointsColumn = false;
                    // "Q" in WK15Points marks an auto-qualified team, which is left off the week
                    // 15 leaderboard. The rest are sorted by WK15PointsDecimal with y compared to
                    // x, so highest first: scores 98.2 and 120.5 end up as 120.5, 98.2.
                    List<FFPCVPLeaderboardItemForMobile> championshipLeaderboardTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points != "Q");
                    championshipLeaderboardTeams.Sort((x, y) => y.WK15PointsDecimal.CompareTo(x.WK15PointsDecimal));
                    ChampionshipLeaderboardTeams.ReplaceRange(championshipLeaderboardTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "AUTO-QUALIFIED FOR WEEK 16 AND 17";
                    // The exact complement of the filter above, so each team lands in one of the
                    // two lists.
                    List<FFPCVPLeaderboardItemForMobile> autoQualifyingEliminatedTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points == "Q");
                    AutoQualifyingEliminatedTeams.ReplaceRange(autoQualifyingEliminatedTeams);

                    Match1Label = "MATCHUP 1";
                    Match2Label = "MATCHUP 2";
                    Match3Label = string.Empty;
                    // Find returns null when no match has that number, leaving Match1 or Match2
                    // null; ShowMatchup returns early for a null match.
                    PlayoffMatch weekFifteenMatchup1 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 3);
                    PlayoffMatch weekFifteenMatchup2 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 4);
                    Match1 = weekFifteenMatchup1;
                    Match2 = weekFifteenMatchup2;
                    // A hidden third matchup is set to an empty PlayoffMatch rather than null.
                    Match3 = new PlayoffMatch();

                    ShowMatchup3 = false;
                    ShowConsolationBracketByeWeekSection = true;
                    // Matches 1 and 2 are shown in the bye-week section of the consolation bracket
                    // only for week 15.
                    List<PlayoffMatch> weekFifteenByeWeeksMatchups = LeaguePlayoffsVM.PlayoffsMatches.FindAll(m => m.MatchNumber == 1 || m.MatchNumber == 2);
                    ByeWeeksMatchups.ReplaceRange(weekFifteenByeWeeksMatchups);
                    break;
                case 16:
                    ShowChampionshipLeaderboardWeekPointsColumn = true;
                    // Week 16 splits teams on an "E" in WK16Points and, unlike week 15, keeps the
                    // order the service returned without sorting.
                    List<FFPCVPLeaderboardItemForMobile> activeChampionshipLeaderboardTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                    ChampionshipLeaderboardTeams.ReplaceRange(activeChampionshipLeaderboardTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "ELIMINATED WEEK 15";
                    List<FFPCVPLeaderboardItemForMobile> weekFifteenEliminatedTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                    AutoQualifyingEliminatedTeams.ReplaceRange(weekFifteenEliminatedTeams);

                    Match1Label = "SEMI-FINAL 1";
                    Match2Label = "SEMI-FINAL 2";
                    Match3Label = "PLAYOFF FOR #5 PICK";
                    // Week 16 uses matches 5 and 6 as semi-finals and match 7 as the third
                    // matchup.
                    PlayoffMatch weekSixteenSemiFinal1 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 5);
                    PlayoffMatch weekSixteenSemiFinal2 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 6);
                    PlayoffMatch weekSixteenMatchup3 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 7);
                    Match1 = weekSixteenSemiFinal1;
                    Match2 = weekSixteenSemiFinal2;
                    Match3 = weekSixteenMatchup3;

                    ShowMatchup3 = true;
                    ShowConsolationBracketByeWeekSection = false;
                    break;
                case 17:
                    ShowChampionshipLeaderboardWeekPointsColumn = true;
                    // Week 17 filters on the same WK16Points marker as week 16, so the eliminated
                    // list still shows the week 15 eliminations.
                    List<FFPCVPLeaderboardItemForMobile> activeWeekSeventeenChampionshipLeaderboardTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                    ChampionshipLeaderboardTeams.ReplaceRange(activeWeekSeventeenChampionshipLeaderboardTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "ELIMINATED WEEK 15";
                    List<FFPCVPLeaderboardItemForMobile> weekSeventeenEliminatedTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                    AutoQualifyingEliminatedTeams.ReplaceRange(weekSeventeenEliminatedTeams);

                    Match1Label = "PLAYOFF FOR #1 PICK";
                    Match2Label = "PLAYOFF FOR #3 PICK";
                    Match3Label = string.Empty;
                    // Week 17 shows matches 8 and 9.
                    PlayoffMatch weekSeventeenMatchup1 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 8);
                    PlayoffMatch weekSeventeenMatchup2 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 9);
                    Match1 = weekSeventeenMatchup1;
                    Match2 = weekSeventeenMatchup2;
                    Match3 = new PlayoffMatch();

                    ShowMatchup3 = false;
                    ShowConsolationBracketByeWeekSection = false;
                    break;
                // A week outside 15..17 leaves every display property as it was; Appearing and the
                // navigation commands keep ViewingWeek inside that range.
                default:
                    break;
            }
        }

        /// <summary>
        /// Pops one level back in the Shell navigation stack.
        /// </summary>
        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        private async Task ShowRoster()
        {
            var route = "SetLineupPage";

            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowLiveScoring()
        {
            var route = "ScoreboardPage";

            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowLeague()
        {
            var route = "LeagueMenuPage";

            await Shell.Current.GoToAsync(route);
        }

        /// <summary>
        /// Steps back one week but never below 15, rebuilding the display only when the week
        /// changed.
        /// </summary>
        private async Task ShowPreviousWeek()
        {
            if (ViewingWeek > 15)
            {
                ViewingWeek = ViewingWeek - 1;

                await Refresh();
            }
        }

        /// <summary>
        /// Steps forward one week up to the current NFL week clamped to 15..17. Example:
        /// App.nflWeek 16 and ViewingWeek 16 gives no step; App.nflWeek 20 caps the maximum at 17;
        /// App.nflWeek 10 caps it at 15, so no forward step is possible.
        /// </summary>
        private async Task ShowNextWeek()
        {
            int maxWeekToShow = App.nflWeek;

            if (App.nflWeek > 17)
            {
                maxWeekToShow = 17;
            }
            else if (App.nflWeek < 15)
            {
                maxWeekToShow = 15;
            }

            if (ViewingWeek < maxWeekToShow)
            {
                ViewingWeek = ViewingWeek + 1;

                await Refresh();
            }
        }

        /// <summary>
        /// Before week 15 only an alert is shown. Otherwise it navigates by an absolute route to
        /// the scoreboard, passing the viewed week and the match's Team1TeamID as query parameters;
        /// it reads the viewingWeek field, which holds the same value as ViewingWeek.
        /// </summary>
        private async Task ShowMatchup(CALMEDOR.Shared.Models.PlayoffMatch match)
        {
            if (App.nflWeek < 15)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("View Scoreboard", "The scoreboard is not available until the league playoffs start in week 15", "OK");
                return;
            }

            if (match == null)
                return;

            string route = "//MyTeamsPage/ScoreboardPage?ViewingWeek=" + viewingWeek + "&ViewingTeamID=" + match.Team1TeamID;
            await Shell.Current.GoToAsync(route);
        }

        /// <summary>
        /// Same week 15 gate and route as ShowMatchup, but the team comes from the tapped
        /// leaderboard item's TeamID.
        /// </summary>
        private async Task ShowTeamScoreboard(CALMEDOR.Shared.Models.FFPCVPLeaderboardItemForMobile leaderboardItem)
        {
            if (App.nflWeek < 15)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("View Scoreboard", "The scoreboard is not available until the league playoffs start in week 15", "OK");
                return;
            }

            if (leaderboardItem == null)
                return;

            string route = "//MyTeamsPage/ScoreboardPage?ViewingWeek=" + viewingWeek + "&ViewingTeamID=" + leaderboardItem.TeamID;
            await Shell.Current.GoToAsync(route);
        }

        /// <summary>
        /// Makes the championship tab active by swapping both button styles, underlines and section
        /// visibility. No step awaits anything, so the task finishes synchronously.
        /// </summary>
        private async Task ShowChampionshipLeaderboard()
        {
            ChampionshipLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            ConsolationLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            ChampionshipLeaderboardUnderlineVisible = true;
            ConsolationLeaderboardUnderlineVisible = false;
            ShowChampionshipLeaderboardSection = true;
            ShowConsolationLeaderboardSection = false;
        }

        /// <summary>
        /// Mirror of ShowChampionshipLeaderboard, making the consolation tab active.
        /// </summary>
        private async Task ShowConsolationLeaderboard()
        {
            ChampionshipLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            ConsolationLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            ChampionshipLeaderboardUnderlineVisible = false;
            ConsolationLeaderboardUnderlineVisible = true;
            ShowChampionshipLeaderboardSection = false;
            ShowConsolationLeaderboardSection = true;
        }
    }
}

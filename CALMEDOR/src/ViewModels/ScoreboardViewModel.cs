/*
 * Runs a scoreboard screen with Shell query parameters, web API calls and several tabs. On
 * appearing it loads the user's teams, the selected league, the unread chat flag, and the viewing
 * team's status for a week, then opens the less-stats tab. Each tab method sets button styles and
 * visibility flags, then calls UpdateScoreboardData. That method picks the web API calls from the
 * tab, the weekly-challenge flag, the playoffs state and the playoffs config code, and refills the
 * observable collections. League and week navigation write the App globals or the week, then rerun
 * league details, week status and data, in that order. While the page is shown, a 30-second timer
 * repeats the refresh.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using MvvmHelpers;
using MvvmHelpers.Commands;
using CALMEDOR.Views;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell copies the matching query parameters into these properties. A value of 0, the int
    /// default, means the parameter was not given, and Appearing then falls back to App.nflWeek or
    /// App.teamID.
    /// </summary>
    [QueryProperty("ScoreboardWeekOnOpen", "ScoreboardWeekOnOpen")]
    [QueryProperty("ScoreboardTeamIDOnOpen", "ScoreboardTeamIDOnOpen")]
    public class ScoreboardViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts true. GetSelectedLeagueAndUsersTeamDetails and
        /// GetViewingTeamScoreboardStatusForWeek return early while it is false, so the screen
        /// keeps its last loaded data when offline.
        /// </summary>
        bool networkConnectionFound = true;
        /// <summary>
        /// The timer callback returns this value. Disappearing sets it false, which ends the timer
        /// on its next tick; Appearing sets it true again.
        /// </summary>
        bool keepRunningTimerFunctions = true;
        /// <summary>
        /// Guards SetupTimerFunctions so that a new timer is started only when no earlier one is
        /// still ticking. Starts true so the first Appearing starts one, and is set back to true by
        /// the callback when it stops.
        /// </summary>
        bool timerFunctionsStopped = true;
        /// <summary>
        /// The order of this list decides which league ShowPreviousLeague and ShowNextLeague move
        /// to.
        /// </summary>
        List<TeamSummaryItemForMobile> usersTeamsForNav;
        /// <summary>
        /// The navigation entry whose LTUID equals App.ltuid. Its LeagueID is the "home" league
        /// that ShowPreviousWeek, ShowNextWeek, ShowLeaderboardMode and ShowMyTeam restore
        /// ViewingLeagueID from.
        /// </summary>
        TeamSummaryItemForMobile viewingLeague;
        LeagueDetailsVMForMobile viewingLeagueDetails;
        /// <summary>
        /// The user's own team inside the viewing league, looked up by App.teamID. Its TeamID is
        /// the "home" team restored into ViewingTeamID by the same methods.
        /// </summary>
        LeagueDetailsVMForMobileTeamInfo viewingLeagueUsersTeamDetails;
        /// <summary>
        /// The server's status for the viewing team and week. Its InLeaguePlayoffs,
        /// InContestPlayoffs and PlayoffsConfigCode choose both which data UpdateScoreboardData
        /// loads and which panel UpdateScoreboardMode shows.
        /// </summary>
        TeamScoreboardStatusVM viewingTeamScoreboardStatusForViewingWeek;
        MatchupScoreboardViewModelForMobile matchupScoreboardVMInstance;
        TeamContestScoreForMobile usersTeamContestScore;
        /// <summary>
        /// All four tab styles start inactive. Each tab method then makes exactly one of them
        /// active.
        /// </summary>
        Style lessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        Style moreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        Style teamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        Style leaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        /// <summary>
        /// Underline flags for the four tab buttons. Each tab method sets exactly one of them true.
        /// </summary>
        bool lessStatsUnderlineVisible;
        bool moreStatsUnderlineVisible;
        bool teamScoresUnderlineVisible;
        bool leaderboardUnderlineVisible;
        /// <summary>
        /// The current tab. Each tab method sets exactly one of these four true, and
        /// UpdateScoreboardMode reads only ShowLessStats and ShowMoreStats; any other tab falls
        /// into its team-scores branch.
        /// </summary>
        bool showLessStats;
        bool showMoreStats;
        bool showTeamScores;
        bool showLeaderboard;
        /// <summary>
        /// After GetViewingTeamScoreboardStatusForWeek, exactly one of these two menu items is
        /// shown.
        /// </summary>
        bool showTeamScoresMenuItem;
        bool showLeaderboardMenuItem;
        bool showUnreadChatMessagesAlert;
        bool showWeekSelector;
        /// <summary>
        /// UpdateScoreboardMode sets exactly one of these headers true: the matchup header when
        /// matchupMode is on, the team header otherwise.
        /// </summary>
        bool showMatchupHeader;
        bool showTeamHeader;
        bool showStatsDetailLevelMenuSection;
        /// <summary>
        /// Detail panels for each layout and tab. UpdateScoreboardMode clears them all first and
        /// then sets at most one of them.
        /// </summary>
        bool showMatchupDetailsLessStats;
        bool showMatchupDetailsMoreStats;
        bool showTeamDetailsLessStats;
        bool showTeamDetailsMoreStats;
        bool showMatchupDetailsTeamScores;
        bool showTeamDetailsTeamScores;
        bool displayShowMyTeamSection;
        /// <summary>
        /// Playoff scoring panels, one per playoffs config code. They are only turned on when the
        /// team-scores branch runs during league playoffs.
        /// </summary>
        bool showScoringDetailsFor4T2WPlayoffs;
        bool showScoringDetailsForVP6T3WPlayoffs;
        bool showScoringDetailsFor6T3WPlayoffs;
        bool showScoringDetailsForDYNCONPlayoffs;
        bool showLeaderboardPanel;
        string leaderboardTitle = string.Empty;
        /// <summary>
        /// An NFL week number. It can be overwritten by the server's ViewingNFLWeek in
        /// GetViewingTeamScoreboardStatusForWeek.
        /// </summary>
        int scoreboardWeek;
        /// <summary>
        /// The league and team whose scoreboard is shown. After a tap on a matchup or a leaderboard
        /// row, these can differ from the user's own league and team.
        /// </summary>
        int viewingLeagueID;
        int viewingTeamID;
        /// <summary>
        /// Display text for the week selector, built at the end of
        /// GetViewingTeamScoreboardStatusForWeek.
        /// </summary>
        string viewingWeek = string.Empty;
        /// <summary>
        /// Playoff notes shown with team scores. UpdateScoreboardData rebuilds PlayoffsInfo for the
        /// 6T3W, VP6T3W and DYNCON cases.
        /// </summary>
        string playoffsInfo = string.Empty;
        string playoffsInfo2 = string.Empty;
        /// <summary>
        /// Bounds for week navigation, refreshed with every status load. ShowPreviousWeek stops at
        /// the first bound and ShowNextWeek at the last.
        /// </summary>
        int firstViewingWeekAvailable;
        int lastViewingWeekAvailable;
        /// <summary>
        /// True when the viewing team is in a head-to-head matchup for the week. It chooses between
        /// the matchup layout and the single-team layout in UpdateScoreboardMode.
        /// </summary>
        bool matchupMode;

        /// <summary>
        /// Week requested through the query string. 0 means the current NFL week.
        /// </summary>
        public int ScoreboardWeekOnOpen { get; set; }

        /// <summary>
        /// Team requested through the query string. 0 means the user's current team, App.teamID.
        /// </summary>
        public int ScoreboardTeamIDOnOpen { get; set; }

        /// <summary>
        /// SetProperty raises PropertyChanged only when the value changes. The extra call keeps the
        /// inverse property, which has no backing field, in sync.
        /// </summary>
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;

            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        /// <summary>
        /// Computed from the same field, so its change notification comes only from the
        /// NetworkConnectionFound setter.
        /// </summary>
        public bool NetworkConnectionNotFound => !networkConnectionFound;

        /// <summary>
        /// Replaced as a whole list. A List&lt;T&gt; raises no change events, so edits made inside
        /// it would not reach the view.
        /// </summary>
        public List<TeamSummaryItemForMobile> UsersTeamsForNav
        {
            get => usersTeamsForNav;
            set => SetProperty(ref usersTeamsForNav, value);
        }

        /// <summary>
        /// Set only by GetSelectedLeagueAndUsersTeamDetails. It can be null when no navigation
        /// entry matches App.ltuid.
        /// </summary>
        public TeamSummaryItemForMobile ViewingLeague
        {
            get => viewingLeague;
            set => SetProperty(ref viewingLeague, value);
        }

        /// <summary>
        /// League details from the web API. Its WeeklyChallengeLeague and PlayoffChallengeLeague
        /// flags steer week handling, roster navigation and data loading.
        /// </summary>
        public LeagueDetailsVMForMobile ViewingLeagueDetails
        {
            get => viewingLeagueDetails;
            set => SetProperty(ref viewingLeagueDetails, value);
        }

        public LeagueDetailsVMForMobileTeamInfo ViewingLeagueUsersTeamDetails
        {
            get => viewingLeagueUsersTeamDetails;
            set => SetProperty(ref viewingLeagueUsersTeamDetails, value);
        }

        /// <summary>
        /// Replaced on every status load, and read by UpdateScoreboardData and
        /// UpdateScoreboardMode.
        /// </summary>
        public TeamScoreboardStatusVM ViewingTeamScoreboardStatusForViewingWeek
        {
            get => viewingTeamScoreboardStatusForViewingWeek;
            set => SetProperty(ref viewingTeamScoreboardStatusForViewingWeek, value);
        }

        /// <summary>
        /// Filled only for the less-stats and more-stats tabs, either from the weekly-challenge
        /// call or from the matchup call.
        /// </summary>
        public MatchupScoreboardViewModelForMobile MatchupScoreboardVMInstance
        {
            get => matchupScoreboardVMInstance;
            set => SetProperty(ref matchupScoreboardVMInstance, value);
        }

        /// <summary>
        /// The user's own row in the contest leaderboard, set together with LeaderboardRecords.
        /// </summary>
        public TeamContestScoreForMobile UsersTeamContestScore
        {
            get => usersTeamContestScore;
            set => SetProperty(ref usersTeamContestScore, value);
        }

        /// <summary>
        /// Style properties bound to the four tab buttons. They hold resources looked up from
        /// Application.Current.Resources.
        /// </summary>
        public Style LessStatsButtonStyle
        {
            get => lessStatsButtonStyle;
            set => SetProperty(ref lessStatsButtonStyle, value);
        }

        public Style MoreStatsButtonStyle
        {
            get => moreStatsButtonStyle;
            set => SetProperty(ref moreStatsButtonStyle, value);
        }

        public Style TeamScoresButtonStyle
        {
            get => teamScoresButtonStyle;
            set => SetProperty(ref teamScoresButtonStyle, value);
        }

        public Style LeaderboardButtonStyle
        {
            get => leaderboardButtonStyle;
            set => SetProperty(ref leaderboardButtonStyle, value);
        }

        public bool LessStatsUnderlineVisible
        {
            get => lessStatsUnderlineVisible;
            set => SetProperty(ref lessStatsUnderlineVisible, value);
        }

        public bool MoreStatsUnderlineVisible
        {
            get => moreStatsUnderlineVisible;
            set => SetProperty(ref moreStatsUnderlineVisible, value);
        }

        public bool TeamScoresUnderlineVisible
        {
            get => teamScoresUnderlineVisible;
            set => SetProperty(ref teamScoresUnderlineVisible, value);
        }

        public bool LeaderboardUnderlineVisible
        {
            get => leaderboardUnderlineVisible;
            set => SetProperty(ref leaderboardUnderlineVisible, value);
        }

        public bool ShowLessStats
        {
            get => showLessStats;
            set => SetProperty(ref showLessStats, value);
        }

        public bool ShowMoreStats
        {
            get => showMoreStats;
            set => SetProperty(ref showMoreStats, value);
        }

        public bool ShowTeamScores
        {
            get => showTeamScores;
            set => SetProperty(ref showTeamScores, value);
        }

        public bool ShowLeaderboard
        {
            get => showLeaderboard;
            set => SetProperty(ref showLeaderboard, value);
        }

        public bool ShowTeamScoresMenuItem
        {
            get => showTeamScoresMenuItem;
            set => SetProperty(ref showTeamScoresMenuItem, value);
        }

        public bool ShowLeaderboardMenuItem
        {
            get => showLeaderboardMenuItem;
            set => SetProperty(ref showLeaderboardMenuItem, value);
        }

        public bool ShowWeekSelector
        {
            get => showWeekSelector;
            set => SetProperty(ref showWeekSelector, value);
        }

        public bool ShowMatchupHeader
        {
            get => showMatchupHeader;
            set => SetProperty(ref showMatchupHeader, value);
        }

        public bool ShowTeamHeader
        {
            get => showTeamHeader;
            set => SetProperty(ref showTeamHeader, value);
        }

        public bool ShowStatsDetailLevelMenuSection
        {
            get => showStatsDetailLevelMenuSection;
            set => SetProperty(ref showStatsDetailLevelMenuSection, value);
        }

        public bool ShowMatchupDetailsLessStats
        {
            get => showMatchupDetailsLessStats;
            set => SetProperty(ref showMatchupDetailsLessStats, value);
        }

        public bool ShowMatchupDetailsMoreStats
        {
            get => showMatchupDetailsMoreStats;
            set => SetProperty(ref showMatchupDetailsMoreStats, value);
        }

        public bool ShowMatchupDetailsTeamScores
        {
            get => showMatchupDetailsTeamScores;
            set => SetProperty(ref showMatchupDetailsTeamScores, value);
        }

        public bool ShowTeamDetailsLessStats
        {
            get => showTeamDetailsLessStats;
            set => SetProperty(ref showTeamDetailsLessStats, value);
        }

        public bool ShowTeamDetailsMoreStats
        {
            get => showTeamDetailsMoreStats;
            set => SetProperty(ref showTeamDetailsMoreStats, value);
        }

        public bool ShowTeamDetailsTeamScores
        {
            get => showTeamDetailsTeamScores;
            set => SetProperty(ref showTeamDetailsTeamScores, value);
        }

        public bool ShowScoringDetailsFor4T2WPlayoffs
        {
            get => showScoringDetailsFor4T2WPlayoffs;
            set => SetProperty(ref showScoringDetailsFor4T2WPlayoffs, value);
        }

        public bool ShowScoringDetailsForVP6T3WPlayoffs
        {
            get => showScoringDetailsForVP6T3WPlayoffs;
            set => SetProperty(ref showScoringDetailsForVP6T3WPlayoffs, value);
        }

        public bool ShowScoringDetailsFor6T3WPlayoffs
        {
            get => showScoringDetailsFor6T3WPlayoffs;
            set => SetProperty(ref showScoringDetailsFor6T3WPlayoffs, value);
        }

        public bool ShowScoringDetailsForDYNCONPlayoffs
        {
            get => showScoringDetailsForDYNCONPlayoffs;
            set => SetProperty(ref showScoringDetailsForDYNCONPlayoffs, value);
        }

        public bool ShowLeaderboardPanel
        {
            get => showLeaderboardPanel;
            set => SetProperty(ref showLeaderboardPanel, value);
        }

        public bool ShowUnreadChatMessagesAlert
        {
            get => showUnreadChatMessagesAlert;
            set => SetProperty(ref showUnreadChatMessagesAlert, value);
        }

        /// <summary>
        /// The NFL week used in most requests, including matchups, team scores and status. Changing
        /// it does not reload anything by itself.
        /// </summary>
        public int ScoreboardWeek
        {
            get => scoreboardWeek;
            set => SetProperty(ref scoreboardWeek, value);
        }

        /// <summary>
        /// Changing these IDs does not reload anything; the caller must follow with a status load
        /// or a data load.
        /// </summary>
        public int ViewingLeagueID
        {
            get => viewingLeagueID;
            set => SetProperty(ref viewingLeagueID, value);
        }

        public int ViewingTeamID
        {
            get => viewingTeamID;
            set => SetProperty(ref viewingTeamID, value);
        }

        public bool DisplayShowMyTeamSection
        {
            get => displayShowMyTeamSection;
            set => SetProperty(ref displayShowMyTeamSection, value);
        }

        public string LeaderboardTitle
        {
            get => leaderboardTitle;
            set => SetProperty(ref leaderboardTitle, value);
        }

        /// <summary>
        /// Example: "5" for a league that starts in NFL week 1, or "3 (NFL Week 5)" for a league
        /// that starts later.
        /// </summary>
        public string ViewingWeek
        {
            get => viewingWeek;
            set => SetProperty(ref viewingWeek, value);
        }

        public string PlayoffsInfo
        {
            get => playoffsInfo;
            set => SetProperty(ref playoffsInfo, value);
        }

        public string PlayoffsInfo2
        {
            get => playoffsInfo2;
            set => SetProperty(ref playoffsInfo2, value);
        }

        /// <summary>
        /// These collections are created once in the constructor, and later code only swaps their
        /// contents with ReplaceRange, so bindings to them stay attached. Matchups is shared by the
        /// 4T2W, 6T3W, DYNCON and regular-season paths.
        /// </summary>
        public ObservableRangeCollection<MatchupScoreSummaryForMobile> Matchups { get; set; }
        public ObservableRangeCollection<MatchupScoreSummaryForMobile> TeamScoresPlayoffTeams { get; set; }
        public ObservableRangeCollection<MatchupScoreSummaryForMobile> TeamScoresNonPlayoffTeams { get; set; }
        public ObservableRangeCollection<TeamContestScoreForMobile> LeaderboardRecords { get; set; }

        /// <summary>
        /// Commands bound from the page. The page must run PageAppearingCommand and
        /// PageDisappearingCommand from its lifecycle events for loading and the timer to work.
        /// </summary>
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand ShowPreviousLeagueCommand { get; }
        public AsyncCommand ShowNextLeagueCommand { get; }
        public AsyncCommand ShowLeaguesModalCommand { get; }
        public AsyncCommand ShowRosterCommand { get; }
        public AsyncCommand ShowLeagueChatCommand { get; }
        public AsyncCommand ShowLeagueCommand { get; }
        public AsyncCommand ShowPreviousWeekCommand { get; }
        public AsyncCommand ShowNextWeekCommand { get; }
        public AsyncCommand ShowLessStatsCommand { get; }
        public AsyncCommand ShowMoreStatsCommand { get; }
        public AsyncCommand ShowTeamScoresCommand { get; }
        public AsyncCommand ShowLeaderboardCommand { get; }
        public AsyncCommand ShowMyTeamCommand { get; }
        public AsyncCommand ShowPlayoffsBracketCommand { get; }
        public AsyncCommand<MatchupScoreSummaryForMobile> ShowMatchupDetailsCommand { get; }
        public AsyncCommand<MatchupScoreSummaryForMobile> ShowTeamDetailsCommand { get; }
        public AsyncCommand<TeamContestScoreForMobile> ShowLeaderboardTeamDetailsCommand { get; }

        public ScoreboardViewModel()
        {
            // Creates the four collections before anything can bind to them, then wires each
            // command to its private method.
            Title = "Scoreboard";

            Matchups = new ObservableRangeCollection<MatchupScoreSummaryForMobile>();
            TeamScoresPlayoffTeams = new ObservableRangeCollection<MatchupScoreSummaryForMobile>();
            TeamScoresNonPlayoffTeams = new ObservableRangeCollection<MatchupScoreSummaryForMobile>();
            LeaderboardRecords = new ObservableRangeCollection<TeamContestScoreForMobile>();

            // Commands
            PageAppearingCommand = new AsyncCommand(Appearing);
            // Disappearing stops the timer and unsubscribes from connectivity events, the reverse
            // of what Appearing sets up.
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            ShowPreviousLeagueCommand = new AsyncCommand(ShowPreviousLeague);
            ShowNextLeagueCommand = new AsyncCommand(ShowNextLeague);
            ShowLeaguesModalCommand = new AsyncCommand(ShowLeaguesModal);
            ShowRosterCommand = new AsyncCommand(ShowRoster);
            ShowLeagueChatCommand = new AsyncCommand(ShowLeagueChat);
            ShowLeagueCommand = new AsyncCommand(ShowLeague);
            ShowPreviousWeekCommand = new AsyncCommand(ShowPreviousWeek);
            ShowNextWeekCommand = new AsyncCommand(ShowNextWeek);
            ShowLessStatsCommand = new AsyncCommand(ShowLessStatsMode);
            ShowMoreStatsCommand = new AsyncCommand(ShowMoreStatsMode);
            ShowTeamScoresCommand = new AsyncCommand(ShowTeamScoresMode);
            ShowLeaderboardCommand = new AsyncCommand(ShowLeaderboardMode);
            // These commands receive the tapped list item as their parameter.
            ShowMatchupDetailsCommand = new AsyncCommand<MatchupScoreSummaryForMobile>(ShowMatchupDetails);
            ShowTeamDetailsCommand = new AsyncCommand<MatchupScoreSummaryForMobile>(ShowTeamDetails);
            ShowLeaderboardTeamDetailsCommand = new AsyncCommand<TeamContestScoreForMobile>(ShowLeaderboardTeamDetails);
            ShowMyTeamCommand = new AsyncCommand(ShowMyTeam);
            ShowPlayoffsBracketCommand = new AsyncCommand(ShowPlayoffs);
        }

        /// <summary>
        /// The load order matters. The navigation list must exist before the league lookup searches
        /// it; the league and team IDs must be set before the status request; and the status must
        /// be loaded before the first tab runs UpdateScoreboardData. An exception in any step is
        /// logged, and the finally block still starts the timer and clears IsBusy.
        /// </summary>
        async Task Appearing()
        {
            try
            {
                IsBusy = true;

                // This assigns the property, so PropertyChanged is raised for
                // NetworkConnectionFound and NetworkConnectionNotFound.
                NetworkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet) ? true : false;
                // Paired with the unsubscription in Disappearing, so repeated appearances do not
                // stack handlers.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Suppose the page reappears before the old timer's next tick. This line keeps
                // that timer alive, and because timerFunctionsStopped is still false,
                // SetupTimerFunctions starts no second one.
                keepRunningTimerFunctions = true;
                // The session ID from App identifies the user to the API. The result is copied
                // into a List so Find and IndexOf can be used on it.
                UsersTeamsForNav = (await CALMEDORWebAPIService.GetUsersTeamsForNav(new SessVarsInputModel(App.sessionID))).ToList();

                // Also resets ViewingLeagueID and ViewingTeamID to the user's league and team.
                await GetSelectedLeagueAndUsersTeamDetails();

                await updateUnreadChatMessageStatus();

                // Runs after the league lookup, so the week decided here, from the query string or
                // App.nflWeek, is the one sent with the status request.
                if (ScoreboardWeekOnOpen == 0)
                    ScoreboardWeek = App.nflWeek;
                else
                    ScoreboardWeek = ScoreboardWeekOnOpen;

                // Likewise replaces the user's team ID set by the league lookup whenever a team
                // was passed in the query string.
                if (ScoreboardTeamIDOnOpen == 0)
                    ViewingTeamID = App.teamID;
                else
                    ViewingTeamID = ScoreboardTeamIDOnOpen;

                // May move ScoreboardWeek to the server's week and switch matchupMode before any
                // data is loaded.
                await GetViewingTeamScoreboardStatusForWeek();

                // Selects the less-stats tab as the default, and this call also loads the
                // scoreboard data.
                await ShowLessStatsMode();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The screen stays on whatever state had
                // been reached.
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("Scoreboard", nameof(Appearing), string.Empty, string.Empty, ex.Message));
            }
            finally
            {
                // In finally, so the periodic refresh starts even when the first load failed.
                SetupTimerFunctions();

                IsBusy = false;
            }
        }

        /// <summary>
        /// Resolves the selected league from App.ltuid and the user's team from App.teamID, then
        /// settles the week. For example, with ScoreboardWeek 0 and App.nflWeek 7, a regular league
        /// gets week 7 and a weekly-challenge league gets week 1. A nonzero week is kept, except
        /// that weekly-challenge leagues are always forced to 1.
        /// </summary>
        async Task GetSelectedLeagueAndUsersTeamDetails()
        {
            // Offline, the method leaves every value from the previous load in place.
            if (!networkConnectionFound)
                return;

            // List.Find returns null when no entry has the current App.ltuid.
            ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);
            ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));
            // Matches on App.teamID, so App.teamID and App.ltuid must describe the same league.
            ViewingLeagueUsersTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == App.teamID);

            if (ScoreboardWeek == 0)
            {
                if (ViewingLeagueDetails.WeeklyChallengeLeague)
                    ScoreboardWeek = 1;
                else
                    ScoreboardWeek = App.nflWeek;
            }
            else
            {
                if (ViewingLeagueDetails.WeeklyChallengeLeague)
                    ScoreboardWeek = 1;
            }

            // Switching leagues therefore always starts on the user's own team, whichever team was
            // being viewed before.
            ViewingLeagueID = ViewingLeague.LeagueID;
            ViewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
        }

        /// <summary>
        /// Asks the server how the viewing team stands in ScoreboardWeek. It then updates the week,
        /// the layout mode, the menu items, the navigation bounds and the week label from that
        /// reply.
        /// </summary>
        async Task GetViewingTeamScoreboardStatusForWeek()
        {
            if (!networkConnectionFound)
                return;

            // The request carries the league, the week and the team, in that order.
            ViewingTeamScoreboardStatusForViewingWeek = await CALMEDORWebAPIService.GetTeamScoreboardStatusForWeek(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek, ViewingTeamID));

            // The server's week wins. For example, if week 18 is requested and ViewingNFLWeek
            // comes back as 17, ScoreboardWeek becomes 17.
            if (ViewingTeamScoreboardStatusForViewingWeek.ViewingNFLWeek != ScoreboardWeek)
                ScoreboardWeek = ViewingTeamScoreboardStatusForViewingWeek.ViewingNFLWeek;

            // The layout is recomputed only when the head-to-head state actually flips.
            if (matchupMode != ViewingTeamScoreboardStatusForViewingWeek.TeamInH2HMatchup)
            {
                matchupMode = ViewingTeamScoreboardStatusForViewingWeek.TeamInH2HMatchup;
                UpdateScoreboardMode();
            }

            // Contest playoffs without league playoffs use the leaderboard menu item; every other
            // combination uses team scores.
            if (ViewingTeamScoreboardStatusForViewingWeek.InContestPlayoffs && !ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs)
            {
                ShowTeamScoresMenuItem = false;
                ShowLeaderboardMenuItem = true;
            }
            else
            {
                ShowTeamScoresMenuItem = true;
                ShowLeaderboardMenuItem = false;
            }

            firstViewingWeekAvailable = ViewingTeamScoreboardStatusForViewingWeek.LeagueStartNFLWeek;

            // The last week is the smaller of the league's final week and the current NFL week.
            // For example, a league ending in week 17 seen in week 10 gives 10, and seen in week
            // 18 gives 17.
            if (ViewingTeamScoreboardStatusForViewingWeek.LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships < App.nflWeek)
                lastViewingWeekAvailable = ViewingTeamScoreboardStatusForViewingWeek.LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships;
            else
                lastViewingWeekAvailable = App.nflWeek;

            // Leagues that start in NFL week 1 show the plain week number. Later-starting leagues
            // show their own week number with the NFL week in brackets.
            if (ViewingTeamScoreboardStatusForViewingWeek.LeagueStartNFLWeek == 1)
                ViewingWeek = ScoreboardWeek.ToString();
            else
                ViewingWeek = ViewingTeamScoreboardStatusForViewingWeek.ViewingLeagueWeek.ToString() + " (NFL Week " + ScoreboardWeek.ToString() + ")";
        }

        /// <summary>
        /// Moves to the previous entry in UsersTeamsForNav, wrapping from the first to the last.
        /// For example, with 3 entries, index 0 moves to 2 and index 2 moves to 1.
        /// </summary>
        async Task ShowPreviousLeague()
        {
            // If App.ltuid matches no entry, nothing changes.
            TeamSummaryItemForMobile userTeam = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);

            if (userTeam != null)
            {
                int showUserTeamIndex = 0;
                int activeUserTeamIndex = UsersTeamsForNav.IndexOf(userTeam);

                if (activeUserTeamIndex == 0)
                    showUserTeamIndex = UsersTeamsForNav.Count - 1; // set to last league in the list
                else
                    showUserTeamIndex = activeUserTeamIndex - 1;

                // These App globals are shared state, so the chosen league also becomes current
                // for other pages that read them.
                App.leagueID = UsersTeamsForNav[showUserTeamIndex].LeagueID;
                App.teamID = UsersTeamsForNav[showUserTeamIndex].UsersTeamID;
                App.ltuid = UsersTeamsForNav[showUserTeamIndex].LTUID;

                // The same three-step reload as in Appearing: league details, then week status,
                // then data for the current tab.
                await GetSelectedLeagueAndUsersTeamDetails();

                await GetViewingTeamScoreboardStatusForWeek();

                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// Moves to the next entry, wrapping from the last back to index 0. For example, with 3
        /// entries, index 2 moves to 0.
        /// </summary>
        async Task ShowNextLeague()
        {
            TeamSummaryItemForMobile userTeam = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);

            if (userTeam != null)
            {
                int showUserTeamIndex = 0;
                int activeUserTeamIndex = UsersTeamsForNav.IndexOf(userTeam);

                // Using >= also sends any index past the end back to the start.
                if (activeUserTeamIndex >= UsersTeamsForNav.Count - 1)
                    showUserTeamIndex = 0; // set to first league in the list
                else
                    showUserTeamIndex = activeUserTeamIndex + 1;

                App.leagueID = UsersTeamsForNav[showUserTeamIndex].LeagueID;
                App.teamID = UsersTeamsForNav[showUserTeamIndex].UsersTeamID;
                App.ltuid = UsersTeamsForNav[showUserTeamIndex].LTUID;

                await GetSelectedLeagueAndUsersTeamDetails();

                await GetViewingTeamScoreboardStatusForWeek();

                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// Shows the team selector popup and waits on its PopupClosedTask for an LTUID. A value
        /// that matches no entry leaves the league and the screen unchanged.
        /// </summary>
        async Task ShowLeaguesModal()
        {
            TeamSelectorPopup modalPage = new TeamSelectorPopup();

            await PopupNavigation.Instance.PushAsync(modalPage);

            string selectedLTUID = await modalPage.PopupClosedTask;

            TeamSummaryItemForMobile userTeam = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);

            if (userTeam != null)
            {
                App.leagueID = userTeam.LeagueID;
                App.teamID = userTeam.UsersTeamID;
                App.ltuid = userTeam.LTUID;

                await GetSelectedLeagueAndUsersTeamDetails();

                await GetViewingTeamScoreboardStatusForWeek();

                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// The weekly-challenge flag is tested first, so it wins if a league also has
        /// PlayoffChallengeLeague set.
        /// </summary>
        async Task ShowRoster()
        {
            if (ViewingLeagueDetails.WeeklyChallengeLeague)
                await Shell.Current.GoToAsync(nameof(WeeklyGameSetLineupPage));
            else if (ViewingLeagueDetails.PlayoffChallengeLeague)
                await Shell.Current.GoToAsync(nameof(PlayoffChallengeSetLineupPage));
            else
                await Shell.Current.GoToAsync(nameof(SetLineupPage));
        }

        /// <summary>
        /// Navigates to the same route as ShowLeague.
        /// </summary>
        async Task ShowPlayers()
        {
            await Shell.Current.GoToAsync(nameof(LeagueMenuPage));
        }

        async Task ShowLeagueChat()
        {
            await Shell.Current.GoToAsync(nameof(LeagueChatPage));
        }

        async Task ShowLeague()
        {
            await Shell.Current.GoToAsync(nameof(LeagueMenuPage));
        }

        /// <summary>
        /// Steps back one NFL week, but never below the league's first week. It also switches back
        /// to the user's own team, so stepping weeks leaves any other team that was being viewed.
        /// </summary>
        async Task ShowPreviousWeek()
        {
            if (ScoreboardWeek > firstViewingWeekAvailable)
            {
                ScoreboardWeek -= 1;
                ViewingLeagueID = ViewingLeague.LeagueID;
                ViewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;

                await GetViewingTeamScoreboardStatusForWeek();

                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// Weekly-challenge leagues cannot move forward. Other leagues stop at
        /// lastViewingWeekAvailable; for example, at week 10 with a last week of 10, nothing
        /// happens.
        /// </summary>
        async Task ShowNextWeek()
        {
            if (ViewingLeagueDetails.WeeklyChallengeLeague)
                return;

            if (ScoreboardWeek < lastViewingWeekAvailable)
            {
                ScoreboardWeek += 1;
                ViewingLeagueID = ViewingLeague.LeagueID;
                ViewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;

                await GetViewingTeamScoreboardStatusForWeek();

                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// UpdateScoreboardMode is not called here directly, because UpdateScoreboardData calls it
        /// first with the new tab flags.
        /// </summary>
        async Task ShowLessStatsMode()
        {
            LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            LeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

            LessStatsUnderlineVisible = true;
            MoreStatsUnderlineVisible = false;
            TeamScoresUnderlineVisible = false;
            LeaderboardUnderlineVisible = false;

            ShowLessStats = true;
            ShowMoreStats = false;
            ShowTeamScores = false;
            ShowLeaderboard = false;

            await UpdateScoreboardData();
        }

        /// <summary>
        /// Recomputes the layout here and again at the start of UpdateScoreboardData; both use the
        /// same flags.
        /// </summary>
        async Task ShowMoreStatsMode()
        {
            LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            LeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

            LessStatsUnderlineVisible = false;
            MoreStatsUnderlineVisible = true;
            TeamScoresUnderlineVisible = false;
            LeaderboardUnderlineVisible = false;

            ShowLessStats = false;
            ShowMoreStats = true;
            ShowTeamScores = false;
            ShowLeaderboard = false;

            UpdateScoreboardMode();

            await UpdateScoreboardData();
        }

        /// <summary>
        /// The team-scores tab makes UpdateScoreboardData load playoff, contest or regular-season
        /// scores, depending on the week status.
        /// </summary>
        async Task ShowTeamScoresMode()
        {
            LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            LeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

            LessStatsUnderlineVisible = false;
            MoreStatsUnderlineVisible = false;
            TeamScoresUnderlineVisible = true;
            LeaderboardUnderlineVisible = false;

            ShowLessStats = false;
            ShowMoreStats = false;
            ShowTeamScores = true;
            ShowLeaderboard = false;

            await UpdateScoreboardData();
        }

        async Task ShowLeaderboardMode()
        {
            LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            LeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

            LessStatsUnderlineVisible = false;
            MoreStatsUnderlineVisible = false;
            TeamScoresUnderlineVisible = false;
            LeaderboardUnderlineVisible = true;

            ShowLessStats = false;
            ShowMoreStats = false;
            ShowTeamScores = false;
            ShowLeaderboard = true;

            // SET HERE TO ALLOW THE LEADERBOARD TO DISPLAY DATA FOR THE PLAYOFFS
            ViewingLeagueID = ViewingLeague.LeagueID;
            // Data still comes from the current week status; this method does not reload it.
            ViewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;

            await UpdateScoreboardData();
        }

        /// <summary>
        /// Reloads data for the current tab. The stats tabs load one team or matchup scoreboard.
        /// The other tabs branch on league playoffs, then contest playoffs, then the regular
        /// season. Any exception is logged, and the collections keep their earlier contents. The
        /// timer calls this method without awaiting it.
        /// </summary>
        async Task UpdateScoreboardData()
        {
            try
            {
                // Runs before the network calls, so the visible panels match the tab even if a
                // call later fails.
                UpdateScoreboardMode();

                // The less-stats and more-stats tabs share one request; only the visible panel
                // differs.
                if (ShowLessStats || ShowMoreStats)
                {
                    // The weekly-challenge request is keyed by session and ltuid, not by league
                    // ID.
                    if (ViewingLeagueDetails.WeeklyChallengeLeague) // NEW WEEKLY CHALLENGE LEAGUE SETTING - Viewing Week is forced to 1 in this case so that we show the scoreboard for viewing team using the new API method below.
                        MatchupScoreboardVMInstance = await CALMEDORWebAPIService.GetWeeklyChallengeTeamScoreboardVM(new WeeklyChallengeScoreboardInputModel(App.sessionID, App.ltuid, 1, ViewingTeamID)); // Sending Week 1 because that is the viewing week in the database.
                    else
                        MatchupScoreboardVMInstance = await CALMEDORWebAPIService.GetMatchupScoreboardVM(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek, ViewingTeamID));
                }
                else
                {
                    // Reached for the team-scores and leaderboard tabs.
                    if (ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs)
                    {
                        // The code is upper-cased, so any letter case matches. An unknown code
                        // loads nothing and leaves the collections as they were.
                        switch (ViewingTeamScoreboardStatusForViewingWeek.PlayoffsConfigCode.ToUpper())
                        {
                            // 4T2W: the playoff matchups go to Matchups, and every other team's
                            // score goes to TeamScoresNonPlayoffTeams.
                            case "4T2W":
                                IEnumerable<MatchupScoreSummaryForMobile> matchupScores = await CALMEDORWebAPIService.GetAllMatchupScores(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek));
                                Matchups.ReplaceRange(matchupScores);

                                List<MatchupScoreSummaryForMobile> restOfLeagueTeamScores = (await CALMEDORWebAPIService.GetAllTeamScores(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek))).ToList();

                                foreach (MatchupScoreSummaryForMobile matchupScore in matchupScores) // Remove playoff scores from List<MatchupScoreSummaryForMobile>
                                {
                                    // Team-score rows are keyed by HomeTeamID. A playoff matchup
                                    // of home 12 against away 31 therefore removes the rows for 12
                                    // and 31.
                                    restOfLeagueTeamScores.RemoveAll(ms => ms.HomeTeamID == matchupScore.HomeTeamID || ms.HomeTeamID == matchupScore.AwayTeamID);
                                }

                                TeamScoresNonPlayoffTeams.ReplaceRange(restOfLeagueTeamScores);

                                break;
                            // 6T3W: fills Matchups and, in week 15 only, builds a bye-week note
                            // from the playoffs view.
                            case "6T3W":
                                IEnumerable<MatchupScoreSummaryForMobile> allMatchups = await CALMEDORWebAPIService.GetAllMatchupScores(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek));
                                Matchups.ReplaceRange(allMatchups);

                                LeaguePlayoffsViewModel byeWeekPlayoffVM = await CALMEDORWebAPIService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(App.ltuid, App.sessionID));
                                string byeWeekInfo = string.Empty;

                                // In any week other than 15, PlayoffsInfo is set to an empty
                                // string.
                                if (ScoreboardWeek == 15)
                                {
                                    // Collects the matches numbered 1 and 4 and appends each one's
                                    // Team1TeamName. Teams A and B give "BYE WEEK: A | B | ", with
                                    // a trailing separator.
                                    List<PlayoffMatch> byeWeekMatches = byeWeekPlayoffVM.PlayoffsMatches.FindAll(m => m.MatchNumber == 1 || m.MatchNumber == 4);

                                    byeWeekInfo = "BYE WEEK: ";

                                    foreach (PlayoffMatch playoffMatch in byeWeekMatches)
                                    {
                                        byeWeekInfo = byeWeekInfo + playoffMatch.Team1TeamName + " | ";
                                    }
                                }

                                PlayoffsInfo = byeWeekInfo;

                                break;
                            // VP6T3W: loads every team's score, then keeps and orders only the
                            // teams the championship leaderboard lists for this week.
                            case "VP6T3W":
                                IEnumerable<MatchupScoreSummaryForMobile> matchupScoresVP6T3W = await CALMEDORWebAPIService.GetAllTeamScores(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek));

                                List<MatchupScoreSummaryForMobile> playoffsTeamsScores = new List<MatchupScoreSummaryForMobile>();

                                LeaguePlayoffsViewModel vpPlayoffVM = await CALMEDORWebAPIService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(App.ltuid, App.sessionID));
                                string playoffsInfo = string.Empty;

                                switch (ScoreboardWeek)
                                {
                                    case 15:
                                        // Week 15 keeps entries whose WK15Points is not "Q",
                                        // sorted by WK15PointsDecimal from high to low (y is
                                        // compared with x). For example, 110.5 comes before 98.2.
                                        List<FFPCVPLeaderboardItemForMobile> championshipLeaderboardTeamsReleventForWeek15 = vpPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points != "Q");
                                        championshipLeaderboardTeamsReleventForWeek15.Sort((x, y) => y.WK15PointsDecimal.CompareTo(x.WK15PointsDecimal));

                                        foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in championshipLeaderboardTeamsReleventForWeek15)
                                        {
                                            // Pairs each leaderboard entry with the team-score row
                                            // whose HomeTeamID is that entry's TeamID.
                                            MatchupScoreSummaryForMobile playoffsTeam = matchupScoresVP6T3W.First(t => t.HomeTeamID == championshipLeaderboardTeam.TeamID);

                                            if (playoffsTeam != null)
                                                playoffsTeamsScores.Add(playoffsTeam);
                                        }

                                        // Entries marked "Q" are left out of the score list and
                                        // named in PlayoffsInfo instead.
                                        List<FFPCVPLeaderboardItemForMobile> wk15EliminatedTeams = vpPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points == "Q");
                                        playoffsInfo = "- AUTO-QUALIFY: ";

                                        foreach (FFPCVPLeaderboardItemForMobile vpLBItem in wk15EliminatedTeams)
                                        {
                                            playoffsInfo = playoffsInfo + vpLBItem.TeamName + " | ";
                                        }

                                        break;
                                    // Week 16 keeps the entries not marked "E" in WK16Points, in
                                    // leaderboard order without sorting, and names the "E" entries
                                    // in PlayoffsInfo.
                                    case 16:
                                        foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in vpPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E"))
                                        {
                                            MatchupScoreSummaryForMobile playoffsTeam = matchupScoresVP6T3W.First(t => t.HomeTeamID == championshipLeaderboardTeam.TeamID);

                                            if (playoffsTeam != null)
                                                playoffsTeamsScores.Add(playoffsTeam);
                                        }

                                        List<FFPCVPLeaderboardItemForMobile> wk16EliminatedTeams = vpPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                                        playoffsInfo = "- ELIMINATED: ";

                                        foreach (FFPCVPLeaderboardItemForMobile vpLBItem in wk16EliminatedTeams)
                                        {
                                            playoffsInfo = playoffsInfo + vpLBItem.TeamName + " | ";
                                        }
                                        break;
                                    // Team rows are added in leaderboard order, as in week 16.
                                    case 17:
                                        foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in vpPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E"))
                                        {
                                            MatchupScoreSummaryForMobile playoffsTeam = matchupScoresVP6T3W.First(t => t.HomeTeamID == championshipLeaderboardTeam.TeamID);

                                            if (playoffsTeam != null)
                                                playoffsTeamsScores.Add(playoffsTeam);
                                        }

                                        List<FFPCVPLeaderboardItemForMobile> wk17EliminatedTeams = vpPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                                        playoffsInfo = "- ELIMINATED: ";

                                        foreach (FFPCVPLeaderboardItemForMobile vpLBItem in wk17EliminatedTeams)
                                        {
                                            playoffsInfo = playoffsInfo + vpLBItem.TeamName + ", | ";
                                        }
                                        break;
                                    // In any other week, the list is left empty and PlayoffsInfo
                                    // is empty.
                                    default:
                                        break;
                                }

                                // ReplaceRange with an empty list clears the panel.
                                TeamScoresPlayoffTeams.ReplaceRange(playoffsTeamsScores);

                                PlayoffsInfo = playoffsInfo;

                                break;
                            // DYNCON: takes matchups from GetAllMatchups rather than
                            // GetAllMatchupScores, and builds its playoff score boxes by the same
                            // week-by-week rules as VP6T3W.
                            case "DYNCON":
                                IEnumerable<MatchupScoreSummaryForMobile> matchupScoresDYNCON = await CALMEDORWebAPIService.GetAllMatchups(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek));
                                Matchups.ReplaceRange(matchupScoresDYNCON);

                                // Get all teams in matchups for calculating score boxes in playoffs
                                IEnumerable<MatchupScoreSummaryForMobile> matchupScoresDYNCONTeams = await CALMEDORWebAPIService.GetAllTeamScores(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek));

                                List<MatchupScoreSummaryForMobile> playoffsTeamsScoresDynCon = new List<MatchupScoreSummaryForMobile>();

                                LeaguePlayoffsViewModel dynConPlayoffVM = await CALMEDORWebAPIService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(App.ltuid, App.sessionID));
                                string playoffsInfoDynCon = string.Empty;

                                switch (ScoreboardWeek)
                                {
                                    case 15:
                                        List<FFPCVPLeaderboardItemForMobile> championshipLeaderboardTeamsReleventForWeek15DynCon = dynConPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points != "Q");
                                        championshipLeaderboardTeamsReleventForWeek15DynCon.Sort((x, y) => y.WK15PointsDecimal.CompareTo(x.WK15PointsDecimal));

                                        foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in championshipLeaderboardTeamsReleventForWeek15DynCon)
                                        {
                                            MatchupScoreSummaryForMobile playoffsTeam = matchupScoresDYNCONTeams.First(t => t.HomeTeamID == championshipLeaderboardTeam.TeamID);

                                            if (playoffsTeam != null)
                                                playoffsTeamsScoresDynCon.Add(playoffsTeam);
                                        }

                                        List<FFPCVPLeaderboardItemForMobile> wk15EliminatedTeamsDynCon = dynConPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points == "Q");
                                        playoffsInfoDynCon = "- AUTO-QUALIFY: ";

                                        foreach (FFPCVPLeaderboardItemForMobile vpLBItem in wk15EliminatedTeamsDynCon)
                                        {
                                            playoffsInfoDynCon = playoffsInfoDynCon + vpLBItem.TeamName + " | ";
                                        }

                                        break;
                                    case 16:
                                        foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in dynConPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E"))
                                        {
                                            MatchupScoreSummaryForMobile playoffsTeam = matchupScoresDYNCONTeams.First(t => t.HomeTeamID == championshipLeaderboardTeam.TeamID);

                                            if (playoffsTeam != null)
                                                playoffsTeamsScoresDynCon.Add(playoffsTeam);
                                        }

                                        List<FFPCVPLeaderboardItemForMobile> wk16EliminatedTeamsDynCon = dynConPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                                        playoffsInfoDynCon = "- ELIMINATED: ";

                                        foreach (FFPCVPLeaderboardItemForMobile vpLBItem in wk16EliminatedTeamsDynCon)
                                        {
                                            playoffsInfoDynCon = playoffsInfoDynCon + vpLBItem.TeamName + " | ";
                                        }
                                        break;
                                    case 17:
                                        foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in dynConPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E"))
                                        {
                                            MatchupScoreSummaryForMobile playoffsTeam = matchupScoresDYNCONTeams.First(t => t.HomeTeamID == championshipLeaderboardTeam.TeamID);

                                            if (playoffsTeam != null)
                                                playoffsTeamsScoresDynCon.Add(playoffsTeam);
                                        }

                                        List<FFPCVPLeaderboardItemForMobile> wk17EliminatedTeamsDynCon = dynConPlayoffVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                                        playoffsInfoDynCon = "- ELIMINATED: ";

                                        foreach (FFPCVPLeaderboardItemForMobile vpLBItem in wk17EliminatedTeamsDynCon)
                                        {
                                            playoffsInfoDynCon = playoffsInfoDynCon + vpLBItem.TeamName + " | ";
                                        }
                                        break;
                                    default:
                                        break;
                                }

                                TeamScoresPlayoffTeams.ReplaceRange(playoffsTeamsScoresDynCon);

                                PlayoffsInfo = playoffsInfoDynCon;

                                break;
                            // Any other playoffs config code reloads nothing.
                            default:
                                break;
                        }
                    }
                    else if (!ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs && ViewingTeamScoreboardStatusForViewingWeek.InContestPlayoffs)
                    {
                        // The contest request uses the league week from the status, not the NFL
                        // week in ScoreboardWeek.
                        LeaderboardForScoreboardVM contestLeaderboardVM = await CALMEDORWebAPIService.GetContestLeaderboardForScoreboardVM(new MatchupScoreboardInputModel(ViewingLeagueID, ViewingTeamScoreboardStatusForViewingWeek.ViewingLeagueWeek, ViewingTeamID));
                        LeaderboardRecords.ReplaceRange(contestLeaderboardVM.LeaderboardScores);
                        UsersTeamContestScore = contestLeaderboardVM.UsersTeamLeaderboardScore;
                        // The contest name plus " Leaderboard" becomes the panel title.
                        LeaderboardTitle = contestLeaderboardVM.ContestPlayoffsName + " Leaderboard";
                    }
                    else
                    {
                        // Regular season: only Matchups is refreshed.
                        IEnumerable<MatchupScoreSummaryForMobile> matchupScores = await CALMEDORWebAPIService.GetAllMatchupScores(new MatchupScoreboardInputModel(ViewingLeagueID, ScoreboardWeek));
                        Matchups.ReplaceRange(matchupScores);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the method name and the message, and are not rethrown,
                // so the timer keeps running.
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("Scoreboard", nameof(UpdateScoreboardData), string.Empty, string.Empty, ex.Message));
            }
        }

        /// <summary>
        /// Shows the tapped matchup from its home team's side. It forces the matchup layout and
        /// returns to the less-stats tab, which reloads the data. ViewingLeagueID is left
        /// unchanged.
        /// </summary>
        async Task ShowMatchupDetails(MatchupScoreSummaryForMobile matchupScoreSummary)
        {
            ViewingTeamID = matchupScoreSummary.HomeTeamID;

            if (!matchupMode)
            {
                matchupMode = true;
                UpdateScoreboardMode();
            }

            await ShowLessStatsMode();
        }

        /// <summary>
        /// Shows the tapped row's team in the single-team layout, then returns to the less-stats
        /// tab.
        /// </summary>
        async Task ShowTeamDetails(MatchupScoreSummaryForMobile matchupScoreSummary)
        {
            ViewingTeamID = matchupScoreSummary.HomeTeamID;

            if (matchupMode)
            {
                matchupMode = false;
                UpdateScoreboardMode();
            }

            await ShowLessStatsMode();
        }

        /// <summary>
        /// Until contest rosters are locked, only an alert is shown. After that, the row's own
        /// LeagueID and TeamID are used, which can point at another league; UpdateScoreboardMode
        /// then offers the "show my team" section.
        /// </summary>
        async Task ShowLeaderboardTeamDetails(TeamContestScoreForMobile teamContestScore)
        {
            if (!ViewingLeagueDetails.ContestRostersLocked)
            {
                await Application.Current.MainPage.DisplayAlert("Rosters Hidden", "Rosters are visible once lineups are locked.", "OK");
                return;
            }

            ViewingLeagueID = teamContestScore.LeagueID;
            ViewingTeamID = teamContestScore.TeamID;

            if (matchupMode)
            {
                matchupMode = false;
                UpdateScoreboardMode();
            }

            await ShowLessStatsMode();
        }

        /// <summary>
        /// Restores the user's own league and team, reloads their week status (which may reset
        /// matchupMode), and reloads the current tab.
        /// </summary>
        async Task ShowMyTeam()
        {
            ViewingLeagueID = ViewingLeague.LeagueID;
            ViewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;

            await GetViewingTeamScoreboardStatusForWeek();

            await UpdateScoreboardData();
        }

        /// <summary>
        /// Matches ViewingLeague.PlayoffsConfigCode exactly as stored, without upper-casing, and
        /// navigates to the matching bracket page. An empty code means the league has no playoffs;
        /// any other code shows an alert with the code in brackets.
        /// </summary>
        async Task ShowPlayoffs()
        {
            switch (ViewingLeague.PlayoffsConfigCode)
            {
                case "4T2W":
                    await Shell.Current.GoToAsync(nameof(Playoffs4T2WPage));
                    break;
                case "DYNCON":
                    await Shell.Current.GoToAsync(nameof(PlayoffsDYNCONPage));
                    break;
                case "VP6T3W":
                    await Shell.Current.GoToAsync(nameof(PlayoffsVP6T3WPage));
                    break;
                case "6T3W":
                    await Shell.Current.GoToAsync(nameof(Playoffs6T3WPage));
                    break;
                case "":
                    await Application.Current.MainPage.DisplayAlert("Playoffs", "This league does not have playoffs", "OK");
                    break;
                default:
                    await Application.Current.MainPage.DisplayAlert("Playoffs", "Playoffs configuration not currently supported [" + ViewingLeague.PlayoffsConfigCode + "]", "OK");
                    break;
            }
        }

        /// <summary>
        /// Recomputes every panel flag from matchupMode, the tab flags and the week status. All
        /// flags are cleared first, so at most one detail panel ends up visible. For example, with
        /// matchup mode on, the team-scores tab and league playoffs with code "vp6t3w", only
        /// ShowScoringDetailsForVP6T3WPlayoffs is set.
        /// </summary>
        void UpdateScoreboardMode()
        {
            ShowMatchupDetailsLessStats = false;
            ShowMatchupDetailsMoreStats = false;
            ShowMatchupDetailsTeamScores = false;
            ShowTeamDetailsLessStats = false;
            ShowTeamDetailsMoreStats = false;
            ShowTeamDetailsTeamScores = false;
            ShowScoringDetailsFor4T2WPlayoffs = false;
            ShowScoringDetailsForVP6T3WPlayoffs = false;
            ShowScoringDetailsFor6T3WPlayoffs = false;
            ShowScoringDetailsForDYNCONPlayoffs = false;
            ShowLeaderboardPanel = false;

            // The week selector and the stats detail menu are shown in every mode.
            ShowWeekSelector = true;

            ShowMatchupHeader = false;
            ShowTeamHeader = false;

            ShowStatsDetailLevelMenuSection = true;

            if (matchupMode)
            {
                ShowMatchupHeader = true;

                if (ShowLessStats)
                {
                    ShowMatchupDetailsLessStats = true;
                }
                else if (ShowMoreStats)
                {
                    ShowMatchupDetailsMoreStats = true;
                }
                else // display team scores
                {
                    // The team-scores and leaderboard tabs both land here: playoff panels by code,
                    // then the contest leaderboard, then plain team scores.
                    if (ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs)
                    {
                        switch (ViewingTeamScoreboardStatusForViewingWeek.PlayoffsConfigCode.ToUpper())
                        {
                            case "4T2W":
                                ShowScoringDetailsFor4T2WPlayoffs = true;
                                break;
                            case "6T3W":
                                ShowScoringDetailsFor6T3WPlayoffs = true;
                                break;
                            case "VP6T3W":
                                ShowScoringDetailsForVP6T3WPlayoffs = true;
                                break;
                            case "DYNCON":
                                ShowScoringDetailsForDYNCONPlayoffs = true;
                                break;
                            default:
                                ShowMatchupDetailsTeamScores = true;
                                break;
                        }
                    }
                    else if (ViewingTeamScoreboardStatusForViewingWeek.InContestPlayoffs)
                    {
                        ShowLeaderboardPanel = true;
                    }
                    else
                    {
                        ShowMatchupDetailsTeamScores = true;
                    }
                }
            }
            else
            {
                ShowTeamHeader = true;

                if (ShowLessStats)
                {
                    ShowTeamDetailsLessStats = true;
                }
                else if (ShowMoreStats)
                {
                    ShowTeamDetailsMoreStats = true;
                }
                else // display team scores
                {
                    if (ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs)
                    {
                        switch (ViewingTeamScoreboardStatusForViewingWeek.PlayoffsConfigCode.ToUpper())
                        {
                            case "4T2W":
                                ShowScoringDetailsFor4T2WPlayoffs = true;
                                break;
                            case "6T3W":
                                ShowScoringDetailsFor6T3WPlayoffs = true;
                                break;
                            case "VP6T3W":
                                ShowScoringDetailsForVP6T3WPlayoffs = true;
                                break;
                            case "DYNCON":
                                ShowScoringDetailsForDYNCONPlayoffs = true;
                                break;
                            default:
                                ShowTeamDetailsTeamScores = true;
                                break;
                        }
                    }
                    else if (ViewingTeamScoreboardStatusForViewingWeek.InContestPlayoffs)
                    {
                        ShowLeaderboardPanel = true;
                    }
                    else
                    {
                        ShowTeamDetailsTeamScores = true;
                    }
                }
            }

            // Weekly-challenge leagues offer "show my team" whenever another team is being viewed.
            if (ViewingLeagueDetails.WeeklyChallengeLeague)
            {
                DisplayShowMyTeamSection = ViewingTeamID != ViewingLeagueUsersTeamDetails.TeamID;
            }
            else
            {
                // Otherwise it is offered only while viewing contest playoffs from another league
                // or team. For example, after tapping a leaderboard row from league 8 while in
                // league 5, it is shown.
                if (!ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs && ViewingTeamScoreboardStatusForViewingWeek.InContestPlayoffs)
                    DisplayShowMyTeamSection = ViewingLeagueID != ViewingLeagueDetails.LeagueID || ViewingTeamID != ViewingLeagueUsersTeamDetails.TeamID;
                else
                    DisplayShowMyTeamSection = false;

            }
        }

        /// <summary>
        /// Sets the unread-chat alert from the API's Data value, converted with Convert.ToBoolean.
        /// A reply whose Status is false leaves the alert as it was. Errors are logged and
        /// swallowed, which suits its unawaited use from the timer.
        /// </summary>
        async Task updateUnreadChatMessageStatus()
        {
            try
            {
                ResponseModel responseModel = await CALMEDORWebAPIService.CheckForUnreadLeagueChatMessage(new ChatInputModel(App.sessionID, App.ltuid));

                if (responseModel.Status)
                    ShowUnreadChatMessagesAlert = Convert.ToBoolean(responseModel.Data);
            }
            catch (Exception ex)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport(nameof(ScoreboardViewModel), nameof(updateUnreadChatMessageStatus), string.Empty, string.Empty, ex.Message));
            }
        }

        /// <summary>
        /// Device.StartTimer calls the callback every 30 seconds on the UI thread for as long as it
        /// returns true. After Disappearing, the next tick skips the refresh, marks the timer
        /// stopped and returns false, so the next Appearing starts a fresh timer.
        /// </summary>
        void SetupTimerFunctions()
        {
            if (timerFunctionsStopped)
            {
                // AUTO UPDATE DATA EVERY 30 SECONDS
                Device.StartTimer(TimeSpan.FromSeconds(30), () =>
                {
                    // The refresh reuses whatever tab, week and team are current when the tick
                    // fires.
                    if (keepRunningTimerFunctions)
                    {
                        // Don't await these calls to allow other code to run!  The await will cause the rest of the code to wait!!!!
                        UpdateScoreboardData();
                        // Both calls catch and log their own exceptions, so starting them without
                        // await does not leave errors unhandled.
                        updateUnreadChatMessageStatus();
                    }

                    // Recording the stop here lets SetupTimerFunctions know a new timer is needed.
                    if (!keepRunningTimerFunctions)
                        timerFunctionsStopped = true;

                    // Returning false ends this timer for good.
                    return keepRunningTimerFunctions;
                });

                // Set right after the timer is scheduled; the first tick comes 30 seconds later,
                // not immediately.
                timerFunctionsStopped = false;
            }
        }

        /// <summary>
        /// ".." pops one level off the Shell navigation stack.
        /// </summary>
        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Contains no awaits and completes at once. Background refresh stops at the timer's next
        /// tick, not immediately.
        /// </summary>
        async Task Disappearing()
        {
            keepRunningTimerFunctions = false;
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// This assigns the property, so PropertyChanged is raised. The value takes effect
        /// the next time a loader checks it.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Only full Internet access counts as connected; every other NetworkAccess value turns
            // the loaders off.
            if (e.NetworkAccess == NetworkAccess.Internet)
                NetworkConnectionFound = true;
            else
                NetworkConnectionFound = false;
        }
    }
}

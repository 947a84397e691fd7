/*
 * Runs a scoreboard page. When the page appears, it loads the user's leagues, the selected
 * league's details and the viewed team's status for one week. It then fetches whatever data the
 * active tab needs and refreshes it every 30 seconds until the page disappears. State is split
 * between private fields (scoreboardWeek, viewingLeagueID, viewingTeamID, matchupMode, the week
 * bounds) and static SiteSettings values (session, LTUID, league, team, current week), which the
 * league-switching commands overwrite. Most commands run in the same order: set the IDs or week,
 * call GetViewingTeamScoreboardStatusForWeek to refresh status, bounds and menu items, then call
 * UpdateScoreboardData, which runs UpdateScoreboardMode to set the panel flags before loading one
 * dataset.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Shapes;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(ScoreboardWeekOnOpen), "ScoreboardWeekOnOpen")]
    [QueryProperty(nameof(ScoreboardTeamIDOnOpen), "ScoreboardTeamIDOnOpen")]
    [ObservableObject]
    public partial class ScoreboardPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Set in Appearing and cleared in its finally block, so it goes back to false even when
        /// loading throws.
        /// </summary>
        [ObservableProperty]
        bool isBusy;

        /// <summary>
        /// Injected through the constructor; every remote fetch in this class goes through this
        /// service.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// Loaded once per Appearing. The league-cycling commands and the popup selection look up
        /// entries here by LTUID, so an LTUID missing from this list makes those commands do
        /// nothing.
        /// </summary>
        [ObservableProperty]
        List<TeamSummaryItemForMobile> usersTeamsForNav;

        /// <summary>
        /// The entry of UsersTeamsForNav whose LTUID matches SiteSettings.LTUID. It supplies the
        /// "my league" ID and the PlayoffsConfigCode that ShowPlayoffs routes on.
        /// </summary>
        [ObservableProperty]
        TeamSummaryItemForMobile viewingLeague;

        /// <summary>
        /// Fetched again on every league switch. WeeklyChallengeLeague pins the week to 1 and
        /// selects a different scoreboard fetch; Teams is searched for the user's own team.
        /// </summary>
        [ObservableProperty]
        LeagueDetailsVMForMobile viewingLeagueDetails;

        /// <summary>
        /// The user's own team in the viewed league, found by SiteSettings.TeamID; the "my team"
        /// resets copy viewingTeamID from it.
        /// </summary>
        [ObservableProperty]
        LeagueDetailsVMForMobileTeamInfo viewingLeagueUsersTeamDetails;

        /// <summary>
        /// Status for the current viewingLeagueID, scoreboardWeek and viewingTeamID. It decides the
        /// week bounds, the week label, which menu item shows, and which branch
        /// UpdateScoreboardData and UpdateScoreboardMode take.
        /// </summary>
        [ObservableProperty]
        TeamScoreboardStatusVM viewingTeamScoreboardStatusForViewingWeek;

        /// <summary>
        /// Filled only while the less-stats or more-stats tab is active; the other tabs leave the
        /// last value in place.
        /// </summary>
        [ObservableProperty]
        MatchupScoreboardViewModelForMobile matchupScoreboardVMInstance;

        /// <summary>
        /// The user's team's row on the contest leaderboard, set together with LeaderboardRecords.
        /// </summary>
        [ObservableProperty]
        TeamContestScoreForMobile usersTeamContestScore;

        /// <summary>
        /// The four tab button styles start from the inactive resource, and each tab command
        /// switches exactly one of them to the active resource. The dictionary indexer throws if
        /// the key is missing, so these resources must exist when the view model is built.
        /// </summary>
        [ObservableProperty]
        Style lessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        [ObservableProperty]
        Style moreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        [ObservableProperty]
        Style teamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        [ObservableProperty]
        Style leaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        /// <summary>
        /// Each tab command turns exactly one underline flag on and the other three off.
        /// </summary>
        [ObservableProperty]
        bool lessStatsUnderlineVisible;
        [ObservableProperty]
        bool moreStatsUnderlineVisible;
        [ObservableProperty]
        bool teamScoresUnderlineVisible;
        [ObservableProperty]
        bool leaderboardUnderlineVisible;
        /// <summary>
        /// After any tab command exactly one of these four is true. UpdateScoreboardData reads them
        /// to choose the dataset, and UpdateScoreboardMode reads them to choose the panel.
        /// </summary>
        [ObservableProperty]
        bool showLessStats;
        [ObservableProperty]
        bool showMoreStats;
        [ObservableProperty]
        bool showTeamScores;
        [ObservableProperty]
        bool showLeaderboard;
        /// <summary>
        /// Built as the contest playoffs name followed by " Leaderboard" when leaderboard data
        /// loads.
        /// </summary>
        [ObservableProperty]
        string leaderboardTitle = string.Empty;
        /// <summary>
        /// The two menu items are always opposite. The leaderboard item shows only when the status
        /// reports contest playoffs without league playoffs.
        /// </summary>
        [ObservableProperty]
        bool showTeamScoresMenuItem;
        [ObservableProperty]
        bool showLeaderboardMenuItem;
        /// <summary>
        /// Updated when the page appears and on each timer tick; a response whose Status is false
        /// leaves the current value unchanged.
        /// </summary>
        [ObservableProperty]
        bool showUnreadChatMessagesAlert;
        /// <summary>
        /// The week label. When the league starts in week 1 it is just the week, e.g. "5".
        /// Otherwise it combines league week and NFL week, e.g. league week 3 in NFL week 5 gives
        /// "3 (NFL Week 5)".
        /// </summary>
        [ObservableProperty]
        string viewingWeek = string.Empty;
        /// <summary>
        /// Text listing bye, auto-qualify or eliminated teams, written by the 6T3W, VP6T3W and
        /// DYNCON playoff branches.
        /// </summary>
        [ObservableProperty]
        string playoffsInfo = string.Empty;
        [ObservableProperty]
        string playoffsInfo2 = string.Empty;
        /// <summary>
        /// Starts true and is recomputed on each league load from the weekly challenge and playoff
        /// challenge flags.
        /// </summary>
        [ObservableProperty]
        bool showChatMenu = true;
        /// <summary>
        /// UpdateScoreboardMode sets this to true on every run.
        /// </summary>
        [ObservableProperty]
        bool showWeekSelector;
        /// <summary>
        /// Exactly one header shows: the matchup header in matchupMode, the team header otherwise.
        /// </summary>
        [ObservableProperty]
        bool showMatchupHeader;
        [ObservableProperty]
        bool showTeamHeader;

        /// <summary>
        /// Filled from the Shell query parameter of the same name. 0 means none was given, and
        /// Appearing then falls back to the current week from SiteSettings.
        /// </summary>
        public int ScoreboardWeekOnOpen { get; set; } = 0;
        /// <summary>
        /// Filled from the Shell query; 0 means Appearing shows the user's own team from
        /// SiteSettings.TeamID.
        /// </summary>
        public int ScoreboardTeamIDOnOpen { get; set; } = 0;

        /// <summary>
        /// UpdateScoreboardMode always sets this to true.
        /// </summary>
        [ObservableProperty]
        bool showStatsDetailLevelMenuSection;
        /// <summary>
        /// UpdateScoreboardMode clears all detail, team-score and playoff panel flags, then turns
        /// at most one back on, based on matchupMode, the active tab and the playoff state.
        /// </summary>
        [ObservableProperty]
        bool showMatchupDetailsLessStats;
        [ObservableProperty]
        bool showMatchupDetailsMoreStats;
        [ObservableProperty]
        bool showTeamDetailsLessStats;
        [ObservableProperty]
        bool showTeamDetailsMoreStats;
        [ObservableProperty]
        bool showMatchupDetailsTeamScores;
        [ObservableProperty]
        bool showTeamDetailsTeamScores;
        /// <summary>
        /// True only when the user is viewing some other team, and only for weekly challenge
        /// leagues or for contest playoffs without league playoffs.
        /// </summary>
        [ObservableProperty]
        bool displayShowMyTeamSection;
        /// <summary>
        /// One flag per playoff config code; the team-scores tab shows the matching panel during
        /// league playoffs.
        /// </summary>
        [ObservableProperty]
        bool showScoringDetailsFor4T2WPlayoffs;
        [ObservableProperty]
        bool showScoringDetailsForVP6T3WPlayoffs;
        [ObservableProperty]
        bool showScoringDetailsFor6T3WPlayoffs;
        [ObservableProperty]
        bool showScoringDetailsForDYNCONPlayoffs;
        [ObservableProperty]
        bool showLeaderboardPanel;

        /// <summary>
        /// The NFL week being viewed; 0 until Appearing sets it. The week commands keep it between
        /// firstViewingWeekAvailable and lastViewingWeekAvailable, and a status load can replace it
        /// with the week the server actually returned.
        /// </summary>
        private int scoreboardWeek = 0;
        /// <summary>
        /// The league and team whose scoreboard is fetched. After tapping a matchup or leaderboard
        /// row these can differ from the user's own league and team.
        /// </summary>
        private int viewingLeagueID = 0;
        private int viewingTeamID = 0;
        /// <summary>
        /// The lower and upper limits for week navigation, both set from the latest status load.
        /// </summary>
        private int firstViewingWeekAvailable;
        private int lastViewingWeekAvailable;
        /// <summary>
        /// True selects the matchup panels and false the single-team panels. Each status load
        /// copies the server's TeamInH2HMatchup into it, and the row-detail commands force it
        /// either way.
        /// </summary>
        private bool matchupMode;

        /// <summary>
        /// Bound collections are refilled with ReplaceRange, which changes the contents of the same
        /// instance instead of assigning a new collection.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<MatchupScoreSummaryForMobile> matchups = new();
        /// <summary>
        /// Filled only by the VP6T3W and DYNCON playoff branches; the non-playoff list below is
        /// filled only by 4T2W.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<MatchupScoreSummaryForMobile> teamScoresPlayoffTeams = new();
        [ObservableProperty]
        ObservableRangeCollection<MatchupScoreSummaryForMobile> teamScoresNonPlayoffTeams = new();
        /// <summary>
        /// Filled only in the contest-playoffs branch, from the leaderboard fetch.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<TeamContestScoreForMobile> leaderboardRecords = new();

        /// <summary>
        /// Read on every timer tick. Appearing sets it to true and Disappearing to false; ticks do
        /// no work while it is false.
        /// </summary>
        private bool keepRunningTimerFunctions = true;
        /// <summary>
        /// Stops setupTimerFunctions from creating a second timer. It starts true so that the first
        /// Appearing creates one.
        /// </summary>
        private bool timerFunctionsStopped = true;

        /// <summary>
        /// Only stores the service; nothing loads until the Appearing command runs.
        /// </summary>
        public ScoreboardPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        /// <summary>
        /// The order of calls matters. The nav list must exist before
        /// GetSelectedLeagueAndUsersTeamDetails searches it, league details must exist before the
        /// week can be chosen, the IDs must be set before the status fetch, and the status must be
        /// loaded before ShowLessStatsMode, because UpdateScoreboardMode reads it.
        /// </summary>
        [RelayCommand]
        async Task Appearing()
        {
            try
            {
                IsBusy = true;
                // Turns timer work back on in case an earlier Disappearing switched it off.
                keepRunningTimerFunctions = true;

                UsersTeamsForNav = (await calmedorWebService.GetUsersTeamsForNav(new(SiteSettings.SessionID))).ToList();
                await GetSelectedLeagueAndUsersTeamDetails();
                await updateUnreadChatMessageStatus();

                // A weekly challenge league always uses week 1. Otherwise the query week wins over
                // the current week; e.g. no query week with SiteSettings.NFLWeek 12 gives 12.
                if (ScoreboardWeekOnOpen == 0)
                {
                    scoreboardWeek = ViewingLeagueDetails.WeeklyChallengeLeague ? 1 : SiteSettings.NFLWeek;
                }
                else
                {
                    scoreboardWeek = ViewingLeagueDetails.WeeklyChallengeLeague ? 1 : ScoreboardWeekOnOpen;
                }
                // Replaces the own-team ID that GetSelectedLeagueAndUsersTeamDetails just set, so
                // a team passed in the query is shown instead.
                if (ScoreboardTeamIDOnOpen == 0)
                {
                    viewingTeamID = SiteSettings.TeamID;
                }
                else
                {
                    viewingTeamID = ScoreboardTeamIDOnOpen;
                }

                // May replace scoreboardWeek with the week the server reports, and sets
                // matchupMode and the week bounds.
                await GetViewingTeamScoreboardStatusForWeek();
                // The page always opens on the less-stats tab; this call also loads the first
                // data.
                await ShowLessStatsMode();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Runs even after a failed load, so refreshing still starts.
                setupTimerFunctions();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reads SiteSettings.LTUID and TeamID, so callers must update those first. Both lookups
        /// are expected to succeed, because the ID reads below dereference their results.
        /// </summary>
        private async Task GetSelectedLeagueAndUsersTeamDetails()
        {
            ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new(SiteSettings.SessionID, SiteSettings.LTUID));
            ViewingLeagueUsersTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == SiteSettings.TeamID);

            // The week is chosen here only while it is still 0. On a league switch the current
            // week carries over, except that a weekly challenge league forces week 1.
            if (scoreboardWeek == 0)
            {
                if (ViewingLeagueDetails.WeeklyChallengeLeague)
                {
                    scoreboardWeek = 1;
                }
                else
                {
                    scoreboardWeek = SiteSettings.NFLWeek;
                }
            }
            else if (ViewingLeagueDetails.WeeklyChallengeLeague)
            {
                scoreboardWeek = 1;  // Ensures that it's week 1
            }
            
            // Resets the viewing IDs to the user's own team, so switching league never keeps
            // showing a team from the previous league.
            viewingLeagueID = ViewingLeague.LeagueID;
            viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;

            // Chat is only viewable if it's not a weekly challenge or playoff challenge league
            ShowChatMenu = (!ViewingLeagueDetails.WeeklyChallengeLeague && !ViewingLeagueDetails.PlayoffChallengeLeague);
        }

        /// <summary>
        /// Fetches status for the current league, week and team, then fits all week-dependent state
        /// to the result.
        /// </summary>
        private async Task GetViewingTeamScoreboardStatusForWeek()
        {
            MatchupScoreboardInputModel tSSInputModel = new(viewingLeagueID, scoreboardWeek, viewingTeamID);
            ViewingTeamScoreboardStatusForViewingWeek = await calmedorWebService.GetTeamScoreboardStatusForWeek(tSSInputModel);
            // The server can answer for a different week than the one asked for; scoreboardWeek
            // then takes the server's week.
            if (ViewingTeamScoreboardStatusForViewingWeek.ViewingNFLWeek != scoreboardWeek)
            {
                scoreboardWeek = ViewingTeamScoreboardStatusForViewingWeek.ViewingNFLWeek;
            }
            // The panels are recomputed only when the head-to-head state changes; otherwise the
            // next UpdateScoreboardData recomputes them.
            if (matchupMode != ViewingTeamScoreboardStatusForViewingWeek.TeamInH2HMatchup)
            {
                matchupMode = ViewingTeamScoreboardStatusForViewingWeek.TeamInH2HMatchup;
                UpdateScoreboardMode();
            }
            if (ViewingTeamScoreboardStatusForViewingWeek.InContestPlayoffs && !ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs)
            {
                this.ShowTeamScoresMenuItem = false;
                this.ShowLeaderboardMenuItem = true;
            }
            else
            {
                this.ShowTeamScoresMenuItem = true;
                this.ShowLeaderboardMenuItem = false;
            }
            // The last navigable week is the smaller of the league's final week and the current
            // week. E.g. final week 17 with current week 12 gives 12; with current week 18 it
            // gives 17.
            firstViewingWeekAvailable = ViewingTeamScoreboardStatusForViewingWeek.LeagueStartNFLWeek;
            if (ViewingTeamScoreboardStatusForViewingWeek.LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships <= SiteSettings.NFLWeek)
            {
                lastViewingWeekAvailable = ViewingTeamScoreboardStatusForViewingWeek.LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships;
            }
            else
            { 
                lastViewingWeekAvailable = SiteSettings.NFLWeek;
            }
            // The label format depends on whether the league starts in week 1; see the ViewingWeek
            // field.
            if (ViewingTeamScoreboardStatusForViewingWeek.LeagueStartNFLWeek == 1)
            {
                ViewingWeek = scoreboardWeek.ToString();
            }
            else
            {
                ViewingWeek = ViewingTeamScoreboardStatusForViewingWeek.ViewingLeagueWeek.ToString() + " (NFL Week " + scoreboardWeek.ToString() + ")";
            }
        }

        /// <summary>
        /// Steps backward through UsersTeamsForNav and wraps around: with 3 entries, index 0 goes
        /// to index 2. Nothing happens when the current LTUID is not in the list.
        /// </summary>
        [RelayCommand]
        async Task ShowPreviousLeague()
        {
            var ltuidIndex = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            if (ltuidIndex is not null)
            {
                int indexToViewNext = 0;
                int currentIndex = UsersTeamsForNav.IndexOf(ltuidIndex);
                if (currentIndex == 0)
                {
                    indexToViewNext = UsersTeamsForNav.Count - 1;
                }
                else
                {
                    indexToViewNext = currentIndex - 1;
                }
                // The new selection is written to SiteSettings, because the reload below and other
                // pages read the selection from there.
                SiteSettings.LeagueID = UsersTeamsForNav[indexToViewNext].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[indexToViewNext].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[indexToViewNext].LTUID;

                await GetSelectedLeagueAndUsersTeamDetails();
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// Steps forward with wraparound: with 3 entries, index 2 goes back to 0.
        /// </summary>
        [RelayCommand]
        async Task ShowNextLeague()
        {
            var ltuidIndex = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            if (ltuidIndex is not null)
            {
                int indexToViewNext = 0;
                int currentIndex = UsersTeamsForNav.IndexOf(ltuidIndex);
                if (currentIndex >= UsersTeamsForNav.Count - 1)
                {
                    indexToViewNext = 0;
                }
                else
                {
                    indexToViewNext = currentIndex + 1;
                }
                SiteSettings.LeagueID = UsersTeamsForNav[indexToViewNext].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[indexToViewNext].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[indexToViewNext].LTUID;

                await GetSelectedLeagueAndUsersTeamDetails();
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// Shows the team selector popup and waits for it to return an LTUID string; a value that
        /// matches no entry in UsersTeamsForNav leaves the selection unchanged.
        /// </summary>
        [RelayCommand]
        async Task ShowLeaguesModal()
        {
            TeamSelectorPopupViewModel vm = new(calmedorWebService);
            TeamSelectorPopup modalPage = new(vm);
            await MopupService.Instance.PushAsync(modalPage);
            // Completes when the popup closes, carrying its chosen LTUID.
            string selectedLTUID = await modalPage.PopupClosedTask;
            var selectedLeague = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);
            if (selectedLeague is not null)
            {
                SiteSettings.LeagueID = selectedLeague.LeagueID;
                SiteSettings.TeamID = selectedLeague.UsersTeamID;
                SiteSettings.LTUID = selectedLeague.LTUID;

                await GetSelectedLeagueAndUsersTeamDetails();
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// Picks the lineup page by league type. The weekly challenge check comes first, so a
        /// league flagged as both goes to the weekly page.
        /// </summary>
        [RelayCommand]
        async Task ShowRoster()
        {
            if (ViewingLeagueDetails.WeeklyChallengeLeague)
            {
                string selectLineupPage = "weeklychallengesetlineuppage";
                await Shell.Current.GoToAsync(selectLineupPage);
                return;
            }
            if (ViewingLeagueDetails.PlayoffChallengeLeague)
            {
                string selectLineupPage = "playoffchallengesetlineuppage";
                await Shell.Current.GoToAsync(selectLineupPage);
                return;
            }
            await Shell.Current.GoToAsync("setlineuppage");
        }

        [RelayCommand]
        async Task ShowLeagueChat()
        {
            await Shell.Current.GoToAsync("leaguechatpage");
        }

        [RelayCommand]
        async Task ShowLeague()
        {
            string leagueMenu = "leaguemenupage";
            await Shell.Current.GoToAsync(leagueMenu);
        }

        /// <summary>
        /// Moves back one week, but never below firstViewingWeekAvailable; e.g. with a first week
        /// of 1, pressing it in week 1 does nothing. The view resets to the user's own team before
        /// reloading.
        /// </summary>
        [RelayCommand]
        async Task ShowPreviousWeek()
        {
            if (scoreboardWeek > firstViewingWeekAvailable)
            {
                scoreboardWeek--;
                viewingLeagueID = ViewingLeague.LeagueID;
                viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// Moves forward one week, up to lastViewingWeekAvailable, and resets to the user's own
        /// team before reloading.
        /// </summary>
        [RelayCommand]
        async Task ShowNextWeek()
        {
            // The weekly challenge is fixed at week 1.
            if (ViewingLeagueDetails.WeeklyChallengeLeague) return;   // Next week unavailable for weekly challenge
            if (scoreboardWeek < lastViewingWeekAvailable)
            {
                scoreboardWeek++;
                viewingLeagueID = ViewingLeague.LeagueID;
                viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        /// <summary>
        /// Each tab command sets its own styles, underline and Show flag, then calls
        /// UpdateScoreboardData, which recomputes the panel flags from the new Show values before
        /// fetching.
        /// </summary>
        [RelayCommand]
        async Task ShowLessStatsMode()
        {
            this.LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            this.MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.LeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.LessStatsUnderlineVisible = true;
            this.MoreStatsUnderlineVisible = false;
            this.TeamScoresUnderlineVisible = false;
            this.LeaderboardUnderlineVisible = false;
            this.ShowLessStats = true;
            this.ShowMoreStats = false;
            this.ShowTeamScores = false;
            this.ShowLeaderboard = false;
            await UpdateScoreboardData();
        }
        [RelayCommand]
        async Task ShowMoreStatsMode()
        {
            this.LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            this.TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.LeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.LessStatsUnderlineVisible = false;
            this.MoreStatsUnderlineVisible = true;
            this.TeamScoresUnderlineVisible = false;
            this.LeaderboardUnderlineVisible = false;
            this.ShowLessStats = false;
            this.ShowMoreStats = true;
            this.ShowTeamScores = false;
            this.ShowLeaderboard = false;
            // Recomputes the panels at once; UpdateScoreboardData below runs UpdateScoreboardMode
            // again.
            UpdateScoreboardMode();
            await UpdateScoreboardData();
        }
        [RelayCommand]
        async Task ShowTeamScoresMode()
        {
            this.LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            this.LeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.LessStatsUnderlineVisible = false;
            this.MoreStatsUnderlineVisible = false;
            this.TeamScoresUnderlineVisible = true;
            this.LeaderboardUnderlineVisible = false;
            this.ShowLessStats = false;
            this.ShowMoreStats = false;
            this.ShowTeamScores = true;
            this.ShowLeaderboard = false;
            await UpdateScoreboardData();
        }
        [RelayCommand]
        async Task ShowLeaderboardMode()
        {
            this.LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            this.LeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            this.LessStatsUnderlineVisible = false;
            this.MoreStatsUnderlineVisible = false;
            this.TeamScoresUnderlineVisible = false;
            this.LeaderboardUnderlineVisible = true;
            this.ShowLessStats = false;
            this.ShowMoreStats = false;
            this.ShowTeamScores = false;
            this.ShowLeaderboard = true;

            // Leaderboard rows can point at teams in other leagues, so this resets to the user's
            // own league and team before fetching.
            viewingLeagueID = ViewingLeague.LeagueID;
            viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
            await UpdateScoreboardData();
        }

        /// <summary>
        /// Loads exactly one dataset, checked in this order: stats detail for the viewed team,
        /// league playoffs by config code, contest leaderboard, then regular-season matchups. The
        /// timer also calls it. An exception ends the refresh, and the bound data stays as it was.
        /// </summary>
        private async Task UpdateScoreboardData()
        {
            try
            {
                UpdateScoreboardMode();   // Determine which sections to show

                if (ShowLessStats || ShowMoreStats)
                {
                    // The weekly challenge fetch is keyed by session and LTUID with week 1, not by
                    // league ID and scoreboardWeek.
                    if (ViewingLeagueDetails.WeeklyChallengeLeague)
                    {
                        WeeklyChallengeScoreboardInputModel weeklyScoreboardMobileInputModel = 
                            new(SiteSettings.SessionID, SiteSettings.LTUID, 1, viewingTeamID); 
                        MatchupScoreboardVMInstance= await calmedorWebService.GetWeeklyChallengeTeamScoreboardVM(weeklyScoreboardMobileInputModel);
                    }
                    else
                    {
                        MatchupScoreboardVMInstance = 
                            await calmedorWebService.GetMatchupScoreboardVM(new(viewingLeagueID, scoreboardWeek, viewingTeamID));
                    }
                    return;
                }

                // Both the team-scores tab and the leaderboard tab reach this branch. The code is
                // compared upper-cased, and a code not listed here loads nothing and returns.
                if (ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs)
                {
                    switch (ViewingTeamScoreboardStatusForViewingWeek.PlayoffsConfigCode.ToUpper())
                    {
                        // Fills Matchups with the playoff matchups, then gives the non-playoff
                        // list every team score whose team plays in none of them. E.g. matchups
                        // A–B with scores A, B, C, D leaves C and D.
                        case "4T2W":
                            var playoffMatchupScores = (await calmedorWebService.GetAllMatchupScores(new(viewingLeagueID, scoreboardWeek)));
                            Matchups.ReplaceRange(playoffMatchupScores);
                            var matchupScores = (await calmedorWebService.GetAllTeamScores(new(viewingLeagueID, scoreboardWeek))).ToList();
                            foreach (MatchupScoreSummaryForMobile matchupScore in playoffMatchupScores)
                            {
                                matchupScores.RemoveAll(ms => ms.HomeTeamID == matchupScore.HomeTeamID || ms.HomeTeamID == matchupScore.AwayTeamID);
                            }
                            TeamScoresNonPlayoffTeams.ReplaceRange(matchupScores);
                            break;
                        // Always refreshes Matchups. Only in week 15 is bye text built, from Team1
                        // of matches numbered 1 and 4, e.g. "BYE WEEK: X | Y | ". Other weeks
                        // clear the text.
                        case "6T3W":
                            var playoffMatchupScores63 = (await calmedorWebService.GetAllMatchupScores(new(viewingLeagueID, scoreboardWeek)));
                            Matchups.ReplaceRange(playoffMatchupScores63);
                            var playoffsInfo = await calmedorWebService.GetLeaguePlayoffsVM(new(SiteSettings.LTUID, SiteSettings.SessionID));
                            var playoffsInfoText63 = string.Empty;
                            if (scoreboardWeek == 15)
                            {
                                var byeTeams = playoffsInfo.PlayoffsMatches.FindAll(m => m.MatchNumber == 1 || m.MatchNumber == 4);
                                playoffsInfoText63 = "BYE WEEK: ";
                                foreach (var playoffMatch in byeTeams)
                                {
                                    playoffsInfoText63 = playoffsInfoText63 + playoffMatch.Team1TeamName + " | ";
                                }
                            }
                            PlayoffsInfo = playoffsInfoText63;
                            break;
                        // Builds the playoff team score list from the championship bracket
                        // leaderboard, mapping each bracket team to its team score row by
                        // HomeTeamID. Weeks other than 15 to 17 leave the list and text empty,
                        // which clears both bound values.
                        case "VP6T3W":
                            var scoresMatchupScores = (await calmedorWebService.GetAllTeamScores(new(viewingLeagueID, scoreboardWeek)));
                            List<MatchupScoreSummaryForMobile> playoffsTeamsScores = [];
                            var leaguePlayoffsScoresInfo = await calmedorWebService.GetLeaguePlayoffsVM(new(SiteSettings.LTUID, SiteSettings.SessionID));
                            var playoffsInfoText = string.Empty;
                            switch (scoreboardWeek)
                            {
                                case 15:
                                    // Week 15: teams whose WK15Points is not "Q" are sorted by
                                    // WK15PointsDecimal from high to low, e.g. 98.2, 120.0 and
                                    // 110.5 become 120.0, 110.5, 98.2. The "Q" teams are listed in
                                    // the AUTO-QUALIFY text.
                                    List<FFPCVPLeaderboardItemForMobile> scoredWeek15Playoffsteams =
                                        leaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points != "Q");
                                    scoredWeek15Playoffsteams.Sort((x, y) => y.WK15PointsDecimal.CompareTo(x.WK15PointsDecimal));
                                    foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in scoredWeek15Playoffsteams)
                                    {
                                        // First throws when a bracket team has no score row for
                                        // the week, and the outer catch then ends the whole
                                        // refresh.
                                        var playoffteamScores = scoresMatchupScores.First(t => t.HomeTeamID
                                            == championshipLeaderboardTeam.TeamID);
                                        if (playoffteamScores is not null)
                                        {
                                            playoffsTeamsScores.Add(playoffteamScores);
                                        }
                                    }
                                    List<FFPCVPLeaderboardItemForMobile> playoffsAutoQualifyTeams =
                                        leaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points == "Q");
                                    playoffsInfoText = "- AUTO-QUALIFY: ";
                                    foreach (FFPCVPLeaderboardItemForMobile playoffteam in playoffsAutoQualifyTeams)
                                    {
                                        playoffsInfoText = playoffsInfoText + playoffteam.TeamName + " | ";
                                    }
                                    break;
                                case 16:
                                    // Week 16 keeps the teams whose WK16Points is not "E" in
                                    // leaderboard order, unsorted, and lists the "E" teams in the
                                    // ELIMINATED text.
                                    List<FFPCVPLeaderboardItemForMobile> scoredWeek16PlayoffsteamsNotEliminated =
                                        leaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                                    foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in scoredWeek16PlayoffsteamsNotEliminated)
                                    {
                                        var playoffteamScores = scoresMatchupScores.First(t => t.HomeTeamID
                                            == championshipLeaderboardTeam.TeamID);
                                        if (playoffteamScores is not null)
                                        {
                                            playoffsTeamsScores.Add(playoffteamScores);
                                        }
                                    }
                                    List<FFPCVPLeaderboardItemForMobile> playoffsEliminatedTeams =
                                        leaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                                    playoffsInfoText = "- ELIMINATED: ";
                                    foreach (FFPCVPLeaderboardItemForMobile playoffteam in playoffsEliminatedTeams)
                                    {
                                        playoffsInfoText = playoffsInfoText + playoffteam.TeamName + " | ";
                                    }
                                    break;
                                case 17:
                                    // Week 17 selects teams by the WK16Points column, just as week
                                    // 16 does.
                                    List<FFPCVPLeaderboardItemForMobile> scoredWeek17PlayoffsteamsNotEliminated =
                                        leaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                                    foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in scoredWeek17PlayoffsteamsNotEliminated)
                                    {
                                        var playoffteamScores = scoresMatchupScores.First(t => t.HomeTeamID
                                            == championshipLeaderboardTeam.TeamID);
                                        if (playoffteamScores is not null)
                                        {
                                            playoffsTeamsScores.Add(playoffteamScores);
                                        }
                                    }
                                    List<FFPCVPLeaderboardItemForMobile> playoffsEliminatedTeams17 =
                                        leaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                                    playoffsInfoText = "- ELIMINATED: ";
                                    foreach (FFPCVPLeaderboardItemForMobile playoffteam in playoffsEliminatedTeams17)
                                    {
                                        playoffsInfoText = playoffsInfoText + playoffteam.TeamName + ", | ";
                                    }
                                    break;
                            }
                            TeamScoresPlayoffTeams.ReplaceRange(playoffsTeamsScores);
                            PlayoffsInfo = playoffsInfoText;
                            break;
                        // Fills Matchups from GetAllMatchups instead of GetAllMatchupScores, then
                        // applies the same week 15–17 selection as VP6T3W to its own fetched data.
                        case "DYNCON":
                            var playoffMatchups = (await calmedorWebService.GetAllMatchups(new(viewingLeagueID, scoreboardWeek)));
                            Matchups.ReplaceRange(playoffMatchups);
                            var dynconMatchupScores = (await calmedorWebService.GetAllTeamScores(new(viewingLeagueID, scoreboardWeek)));
                            List<MatchupScoreSummaryForMobile> playoffsTeamsScoresDynCon = [];
                            var dynconLeaguePlayoffsScoresInfo = await calmedorWebService.GetLeaguePlayoffsVM(new(SiteSettings.LTUID, SiteSettings.SessionID));
                            var dynconPlayoffsInfoText = string.Empty;
                            switch (scoreboardWeek)
                            {
                                case 15:
                                    List<FFPCVPLeaderboardItemForMobile> scoredWeek15DynConPlayoffsteams =
                                        dynconLeaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points != "Q");
                                    scoredWeek15DynConPlayoffsteams.Sort((x, y) => y.WK15PointsDecimal.CompareTo(x.WK15PointsDecimal));
                                    foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in scoredWeek15DynConPlayoffsteams)
                                    {
                                        var playoffteamScores = dynconMatchupScores.First(t => t.HomeTeamID
                                            == championshipLeaderboardTeam.TeamID);
                                        if (playoffteamScores is not null)
                                        {
                                            playoffsTeamsScoresDynCon.Add(playoffteamScores);
                                        }
                                    }
                                    List<FFPCVPLeaderboardItemForMobile> dynconPlayoffsAutoQualifyTeams =
                                        dynconLeaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points == "Q");
                                    dynconPlayoffsInfoText = "- AUTO-QUALIFY: ";
                                    foreach (FFPCVPLeaderboardItemForMobile playoffteam in dynconPlayoffsAutoQualifyTeams)
                                    {
                                        dynconPlayoffsInfoText = dynconPlayoffsInfoText + playoffteam.TeamName + " | ";
                                    }
                                    break;
                                case 16:
                                    List<FFPCVPLeaderboardItemForMobile> scoredWeek16DynConPlayoffsteamsNotEliminated =
                                        dynconLeaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                                    foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in scoredWeek16DynConPlayoffsteamsNotEliminated)
                                    {
                                        var playoffteamScores = dynconMatchupScores.First(t => t.HomeTeamID
                                            == championshipLeaderboardTeam.TeamID);
                                        if (playoffteamScores is not null)
                                        {
                                            playoffsTeamsScoresDynCon.Add(playoffteamScores);
                                        }
                                    }
                                    List<FFPCVPLeaderboardItemForMobile> dynconPlayoffsEliminatedTeams =
                                        dynconLeaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                                    dynconPlayoffsInfoText = "- ELIMINATED: ";
                                    foreach (FFPCVPLeaderboardItemForMobile playoffteam in dynconPlayoffsEliminatedTeams)
                                    {
                                        dynconPlayoffsInfoText = dynconPlayoffsInfoText + playoffteam.TeamName + " | ";
                                    }
                                    break;
                                case 17:
                                    List<FFPCVPLeaderboardItemForMobile> scoredWeek17DynConPlayoffsteamsNotEliminated =
                                        dynconLeaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                                    foreach (FFPCVPLeaderboardItemForMobile championshipLeaderboardTeam in scoredWeek17DynConPlayoffsteamsNotEliminated)
                                    {
                                        var playoffteamScores = dynconMatchupScores.First(t => t.HomeTeamID
                                            == championshipLeaderboardTeam.TeamID);
                                        if (playoffteamScores is not null)
                                        {
                                            playoffsTeamsScoresDynCon.Add(playoffteamScores);
                                        }
                                    }
                                    List<FFPCVPLeaderboardItemForMobile> playoffsEliminatedDynconTeams17 =
                                        dynconLeaguePlayoffsScoresInfo.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                                    dynconPlayoffsInfoText = "- ELIMINATED: ";
                                    foreach (FFPCVPLeaderboardItemForMobile playoffteam in playoffsEliminatedDynconTeams17)
                                    {
                                        dynconPlayoffsInfoText = dynconPlayoffsInfoText + playoffteam.TeamName + " | ";
                                    }
                                    break;
                            }
                            TeamScoresPlayoffTeams.ReplaceRange(playoffsTeamsScoresDynCon);
                            PlayoffsInfo = dynconPlayoffsInfoText;
                            break;
                    }
                    return;
                }
                // Contest playoffs without league playoffs: the leaderboard fetch takes the
                // league-relative ViewingLeagueWeek, not scoreboardWeek.
                if (!ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs && ViewingTeamScoreboardStatusForViewingWeek.InContestPlayoffs)
                {
                    MatchupScoreboardInputModel leaderboardInputModel = new(
                        viewingLeagueID,
                        ViewingTeamScoreboardStatusForViewingWeek.ViewingLeagueWeek,
                        viewingTeamID);
                    LeaderboardForScoreboardVM leaderboardRecords = await calmedorWebService.GetContestLeaderboardForScoreboardVM(leaderboardInputModel);
                    LeaderboardRecords.ReplaceRange(leaderboardRecords.LeaderboardScores);
                    UsersTeamContestScore = leaderboardRecords.UsersTeamLeaderboardScore;
                    LeaderboardTitle = leaderboardRecords.ContestPlayoffsName + " Leaderboard";
                }
                else
                {
                    // Regular season: only Matchups is refreshed; the team-score and leaderboard
                    // collections keep their last contents.
                    var matchupScores = (await calmedorWebService.GetAllMatchupScores(new(viewingLeagueID, scoreboardWeek)));
                    Matchups.ReplaceRange(matchupScores);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Switches to the matchup view for the tapped row's home team, then opens the less-stats
        /// tab, which fetches that team's data.
        /// </summary>
        [RelayCommand]
        async Task ShowMatchupDetails(MatchupScoreSummaryForMobile matchupScoreSummary)
        {
            viewingTeamID = matchupScoreSummary.HomeTeamID;
            if (!matchupMode)
            {
                matchupMode = true;
                UpdateScoreboardMode();
            }
            await ShowLessStatsMode();
        }
        /// <summary>
        /// Same as ShowMatchupDetails but forces the single-team view.
        /// </summary>
        [RelayCommand]
        async Task ShowTeamDetails(MatchupScoreSummaryForMobile matchupScoreSummary)
        {
            viewingTeamID = matchupScoreSummary.HomeTeamID;
            if (matchupMode)
            {
                matchupMode = false;
                UpdateScoreboardMode();
            }
            await ShowLessStatsMode();
        }

        [RelayCommand]
        async Task ShowLeaderboardTeamDetails(TeamContestScoreForMobile teamContestScore)
        {
            // Other contest rosters open only after the league reports ContestRostersLocked; until
            // then this shows an alert and stays on the leaderboard.
            if (ViewingLeagueDetails.ContestRostersLocked == false)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Rosters Hidden", "Rosters are visible once lineups are locked.", "OK");
                return;
            }
            // Takes the league from the row, so the fetch that follows can target a league other
            // than the user's.
            viewingLeagueID = teamContestScore.LeagueID;
            viewingTeamID = teamContestScore.TeamID;
            if (matchupMode)
            {
                matchupMode = false;
                UpdateScoreboardMode();
            }
            await ShowLessStatsMode();
        }

        [RelayCommand]
        async Task ShowMyTeam()
        {
            // Back to the user's own league and team. The status reload also resets matchupMode
            // from the server.
            viewingLeagueID = ViewingLeague.LeagueID;
            viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;

            await GetViewingTeamScoreboardStatusForWeek();
            await UpdateScoreboardData();
        }

        [RelayCommand]
        async Task ShowPlayoffs()
        {            
            // Compares PlayoffsConfigCode as it is, without the upper-casing used in
            // UpdateScoreboardData. An empty code and an unknown code each show an alert instead
            // of navigating.
            switch (ViewingLeague.PlayoffsConfigCode)
            {
                case "4T2W":
                    await Shell.Current.GoToAsync("playoffs4t2wpage");
                    break;
                case "DYNCON":
                    await Shell.Current.GoToAsync("playoffsdynconpage");
                    break;
                case "VP6T3W":
                    await Shell.Current.GoToAsync("playoffsvp6t3wpage");
                    break;
                case "6T3W":
                    await Shell.Current.GoToAsync("playoffs6t3wpage");
                    break;
                case "":
                    await Application.Current.Windows[0].Page.DisplayAlert("Playoffs", "This league does not have playoffs", "OK");
                    break;
                default:
                    await Application.Current.Windows[0].Page.DisplayAlert("Playoffs", "Playoffs configuration not currently supported [" + ViewingLeague.PlayoffsConfigCode + "]", "OK");
                    break;
            }
        }

        /// <summary>
        /// Clears every panel flag, then picks one panel from matchupMode, the active tab and the
        /// playoff state. E.g. matchup mode on the team-scores tab during league playoffs with code
        /// "dyncon" upper-cases to DYNCON and shows that panel. It reads the status object, so a
        /// status must already be loaded.
        /// </summary>
        private void UpdateScoreboardMode()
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
                else
                {
                    // Playoff codes not listed here fall back to the normal team scores panel.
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
                        ShowMatchupDetailsTeamScores= true;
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
                else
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

            // Weekly challenge: the my-team button shows only when a different team is viewed.
            // Contest-only playoffs: it also shows when a different league is viewed. In every
            // other case it is hidden.
            if (ViewingLeagueDetails.WeeklyChallengeLeague)
            {
                DisplayShowMyTeamSection = (viewingTeamID != ViewingLeagueUsersTeamDetails.TeamID);
                return;
            }
            if (!ViewingTeamScoreboardStatusForViewingWeek.InLeaguePlayoffs && ViewingTeamScoreboardStatusForViewingWeek.InContestPlayoffs)
            {
                DisplayShowMyTeamSection = (viewingLeagueID != ViewingLeagueDetails.LeagueID) || (viewingTeamID != ViewingLeagueUsersTeamDetails.TeamID);
                return;
            }
            DisplayShowMyTeamSection = false;
        }

        /// <summary>
        /// Called at appear and on each tick. Data is converted with Convert.ToBoolean only when
        /// Status is true; a failed call keeps the previous alert state.
        /// </summary>
        private async Task updateUnreadChatMessageStatus()
        {
            try
            {
                ChatInputModel vm = new(SiteSettings.SessionID, SiteSettings.LTUID);
                var unreadMessageStatus = await calmedorWebService.CheckForUnreadLeagueChatMessage(vm);
                if (unreadMessageStatus.Status)
                {
                    ShowUnreadChatMessagesAlert = Convert.ToBoolean(unreadMessageStatus.Data);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Starts a timer only when none is marked running. The timer fires immediately
        /// (TimeSpan.Zero) and then every 30 seconds, so a refresh follows right after Appearing's
        /// own load.
        /// </summary>
        private void setupTimerFunctions()
        {
            try
            {
                if (timerFunctionsStopped)
                {
                    // Stored in the static SiteSettings field, so Disappearing can dispose it, and
                    // the reference keeps the timer from being garbage collected.
                    SiteSettings._refreshScoreboardTimer = new Timer(_ =>
                    {
                        if (keepRunningTimerFunctions)
                        {
                            // Timer callbacks run on a thread-pool thread, so the refresh is
                            // posted to the main thread before it touches bound properties.
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                await UpdateScoreboardData();
                                await updateUnreadChatMessageStatus();
                            });
                        }
                        
                        // Only marks the timer as stopped; it keeps firing until Disappearing
                        // disposes it.
                        if (!keepRunningTimerFunctions)
                        {
                            timerFunctionsStopped = true;
                        }
                    }, null, TimeSpan.Zero, TimeSpan.FromSeconds(30));
                    timerFunctionsStopped = false;
                }          
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Like setupTimerFunctions, but it skips the timerFunctionsStopped check and always
        /// replaces the stored timer. It does not set keepRunningTimerFunctions, so ticks do
        /// nothing unless that flag is already true.
        /// </summary>
        public async void restartTimerFunctions()
        {
            try
            {
                SiteSettings._refreshScoreboardTimer = new Timer(_ =>
                {
                    if (keepRunningTimerFunctions)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await UpdateScoreboardData();
                            await updateUnreadChatMessageStatus();
                        });
                    }

                    if (!keepRunningTimerFunctions)
                    {
                        timerFunctionsStopped = true;
                    }
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(30));
                timerFunctionsStopped = false;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Does nothing for a null row. Otherwise it passes SourcePageID=1 and
        /// SiteSettings.LeagueID, the user's selected league rather than viewingLeagueID.
        /// </summary>
        [RelayCommand]
        async Task ShowPlayerCard(ScoreboardPlayerViewModel playerSelected)
        {
            if (playerSelected is null) return;
            string playerCardPage = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(playerCardPage);
        }

        [RelayCommand]
        async Task Close()
        {
            // ".." pops back one level in Shell navigation.
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Stops the ticks first, then disposes the timer. A refresh already posted to the main
        /// thread can still run once afterwards.
        /// </summary>
        [RelayCommand]
        async Task Disappearing()
        {
            try
            {
                keepRunningTimerFunctions = false;
                // Marks the timer as stopped, so the next Appearing's setupTimerFunctions creates
                // a new one.
                timerFunctionsStopped = true;
                if (SiteSettings._refreshScoreboardTimer is not null)
                {
                    SiteSettings._refreshScoreboardTimer.Dispose();
                }
            }
            catch (Exception ex)
            {

            }
        }

        [RelayCommand]
        async Task Swipe(object swipeInfo)
        {
        }
    }
}

/*
 * Drives a chop-style fantasy scoreboard page. It loads the user's leagues, the selected league's
 * details and one team's status for an NFL week from the web service, then exposes the scoreboard
 * through observable properties and relay commands for binding. Appearing runs setup in a fixed
 * order: league details, then query overrides, then the week status, then the team-scores tab.
 * League and week changes rerun the status lookup and UpdateScoreboardData, while tab changes
 * rerun only UpdateScoreboardData. The selected league lives in shared SiteSettings values, and a
 * 30-second timer stored there refreshes scores and the unread-chat flag until Disappearing
 * disposes it.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages; 
using System;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(ScoreboardWeekOnOpen), nameof(ScoreboardWeekOnOpen))]
    [QueryProperty(nameof(ScoreboardTeamIDOnOpen), nameof(ScoreboardTeamIDOnOpen))]
    [ObservableObject]
    public partial class ScoreboardChopPageViewModel : BaseViewModel
    {   
        /// <summary>
        /// Injected service behind every server call here: nav teams, league details, week status,
        /// scoreboards, all team scores and unread chat.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// Filled from the navigation query. A value of 0 leaves the choice to Appearing.
        /// </summary>
        public int ScoreboardWeekOnOpen { get; set; }
        /// <summary>
        /// Filled from the navigation query. When it is 0, Appearing shows the user's own team from
        /// SiteSettings.TeamID.
        /// </summary>
        public int ScoreboardTeamIDOnOpen { get; set; }

        /// <summary>
        /// NFL week currently shown. It starts at 0 and is set in
        /// GetSelectedLeagueAndUsersTeamDetails, in Appearing and by the week commands, and the
        /// server's ViewingNFLWeek overwrites it after each status lookup.
        /// </summary>
        private int scoreboardWeek;
        /// <summary>
        /// League and team sent with every scoreboard request. They are copied from the viewing
        /// league and the user's team before each reload, except that ShowTeamDetails and the
        /// TeamID query value can point viewingTeamID at another team.
        /// </summary>
        private int viewingLeagueID;
        private int viewingTeamID;
        /// <summary>
        /// Inclusive bounds for ShowPreviousWeek and ShowNextWeek, recomputed on every status
        /// lookup.
        /// </summary>
        private int firstViewingWeekAvailable;
        private int lastViewingWeekAvailable;

        [ObservableProperty]
        bool isBusy;

        [ObservableProperty]
        List<TeamSummaryItemForMobile>? usersTeamsForNav;

        [ObservableProperty]
        TeamSummaryItemForMobile? viewingLeague;

        [ObservableProperty]
        LeagueDetailsVMForMobile? viewingLeagueDetails;

        [ObservableProperty]
        LeagueDetailsVMForMobileTeamInfo? viewingLeagueUsersTeamDetails;

        [ObservableProperty]
        TeamScoreboardStatusVM? viewingTeamScoreboardStatusForViewingWeek;

        [ObservableProperty]
        MatchupScoreboardViewModelForMobile? matchupScoreboardVMInstance;

        /// <summary>
        /// Mirrors the server's TeamInH2HMatchup flag for the viewing team. ShowTeamDetails clears
        /// it.
        /// </summary>
        bool matchupMode = false;

        [ObservableProperty]
        TeamContestScoreForMobile? usersTeamContestScore;

        /// <summary>
        /// The three tab button styles start inactive and are read from application resources when
        /// the view model is built. The mode commands swap exactly one of them to the active style.
        /// </summary>
        [ObservableProperty]
        Style? lessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        [ObservableProperty]
        Style? moreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        [ObservableProperty]
        Style? teamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

        [ObservableProperty]
        bool lessStatsUnderlineVisible;
        [ObservableProperty]
        bool moreStatsUnderlineVisible;
        [ObservableProperty]
        bool teamScoresUnderlineVisible;
        [ObservableProperty]
        bool leaderboardUnderlineVisible;

        [ObservableProperty]
        bool showLessStats;
        [ObservableProperty]
        bool showMoreStats;
        [ObservableProperty]
        bool showTeamScores;
        [ObservableProperty]
        bool showLeaderboard;
        [ObservableProperty]
        bool showTeamScoresMenuItem;
        [ObservableProperty]
        bool showLeaderboardMenuItem;

        /// <summary>
        /// Week label shown in the header, built in GetViewingTeamScoreboardStatusForWeek.
        /// </summary>
        [ObservableProperty]
        string viewingWeek = string.Empty;

        [ObservableProperty]
        bool showUnreadChatMessagesAlert;

        [ObservableProperty]
        bool showWeekSelector;
        [ObservableProperty]
        bool showMatchupHeader;
        [ObservableProperty]
        bool showTeamHeader;

        [ObservableProperty]
        bool showStatsDetailLevelMenuSection;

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
        /// Hidden for weekly-challenge and playoff-challenge leagues, shown for others.
        /// </summary>
        [ObservableProperty]
        bool showChatMenu = true;

        /// <summary>
        /// keepRunningTimerFunctions lets a timer tick skip its refresh once the page has
        /// disappeared. timerFunctionsStopped starts true so that the first setupTimerFunctions
        /// call creates a timer, and later calls do nothing while a timer is running.
        /// </summary>
        bool keepRunningTimerFunctions = true;
        bool timerFunctionsStopped = true;

        /// <summary>
        /// Sorted and ranked rows for the team-scores tab, replaced as a whole on every refresh.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<MatchupScoreSummaryForMobile> matchups = [];

        [ObservableProperty]
        ObservableRangeCollection<MatchupScoreSummaryForMobile> teamScoresPlayoffTeams = [];
        [ObservableProperty]
        ObservableRangeCollection<MatchupScoreSummaryForMobile> teamScoresNonPlayoffTeams = [];

        /// <summary>
        /// Current sort of the team-scores list. The defaults show the highest team score first,
        /// and SortByColumn changes both values.
        /// </summary>
        string sortColumn = "teamscore";
        string sortOrder = "desc";
        


        public ScoreboardChopPageViewModel(IFFPCWebService calmedorWebService)
        {  
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Appearing()
        {
            try
            {
                IsBusy = true;
                keepRunningTimerFunctions = true;
                // The nav list must be loaded first, because GetSelectedLeagueAndUsersTeamDetails
                // looks up the viewing league in it by SiteSettings.LTUID.
                UsersTeamsForNav = (await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID))).ToList();

                // On the first appearance scoreboardWeek is still 0, so this call sets it to the
                // NFL week or to 1. The query checks below then override it.
                await GetSelectedLeagueAndUsersTeamDetails();

                await updateUnreadChatMessageStatus();

                // A value of 0 means no week was passed in the query, so the current NFL week is
                // used. Weekly-challenge leagues always stay on week 1.
                if (ScoreboardWeekOnOpen == 0)
                {
                    scoreboardWeek = ViewingLeagueDetails.WeeklyChallengeLeague ? 1 : SiteSettings.NFLWeek;
                }
                else
                {
                    scoreboardWeek = ViewingLeagueDetails.WeeklyChallengeLeague ? 1 : ScoreboardWeekOnOpen;
                }

                // This runs after the league lookup, which has already set viewingTeamID to the
                // user's team, so a nonzero query team ID replaces that choice.
                if (ScoreboardTeamIDOnOpen == 0)
                {
                    viewingTeamID = SiteSettings.TeamID;
                }
                else
                {
                    viewingTeamID = ScoreboardTeamIDOnOpen;
                }

                // Must follow the week and team choice, since it sends them to the server and may
                // replace scoreboardWeek with the week the server reports.
                await GetViewingTeamScoreboardStatusForWeek();

                // Opens on the team-scores tab, which also performs the first data load.
                await ShowTeamScoresMode();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Runs even when setup throws, so the page still gets a refresh timer and IsBusy
                // is cleared.
                setupTimerFunctions();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Resolves the current league from SiteSettings.LTUID, reloads its details and finds the
        /// user's team in it by SiteSettings.TeamID. It then sets viewingLeagueID and
        /// viewingTeamID, which every later scoreboard request uses.
        /// </summary>
        async Task GetSelectedLeagueAndUsersTeamDetails()
        {
            ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

            ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            ViewingLeagueUsersTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == SiteSettings.TeamID);

            // When the week is unset it falls back to the NFL week. A nonzero week is kept across
            // league switches, except that weekly-challenge leagues are always forced to week 1.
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
            else
            {
                if (ViewingLeagueDetails.WeeklyChallengeLeague)
                {
                    scoreboardWeek = 1;
                }
            }

            viewingLeagueID = ViewingLeague.LeagueID;
            viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;

            if (ViewingLeagueDetails.WeeklyChallengeLeague || ViewingLeagueDetails.PlayoffChallengeLeague)
            {
                ShowChatMenu = false;
            }
            else
            {
                ShowChatMenu = true;
            }
        }

        /// <summary>
        /// Asks the server about the viewing team for scoreboardWeek and derives the week range and
        /// header label from the answer. Callers must set viewingLeagueID and viewingTeamID first.
        /// </summary>
        async Task GetViewingTeamScoreboardStatusForWeek()
        {
            MatchupScoreboardInputModel input = new MatchupScoreboardInputModel(viewingLeagueID, scoreboardWeek, viewingTeamID);
            ViewingTeamScoreboardStatusForViewingWeek = await calmedorWebService.GetTeamScoreboardStatusForWeek(input);

            // The server may answer for a different week than the one requested, and the page then
            // follows the server's week.
            if (ViewingTeamScoreboardStatusForViewingWeek.ViewingNFLWeek != scoreboardWeek)
            {
                scoreboardWeek = ViewingTeamScoreboardStatusForViewingWeek.ViewingNFLWeek;
            }

            // UpdateScoreboardMode is called only when the head-to-head flag actually changes.
            if (matchupMode != ViewingTeamScoreboardStatusForViewingWeek.TeamInH2HMatchup)
            {
                matchupMode = ViewingTeamScoreboardStatusForViewingWeek.TeamInH2HMatchup;
                UpdateScoreboardMode();
            }

            ShowTeamScoresMenuItem = true;
            ShowLeaderboardMenuItem = false;

            firstViewingWeekAvailable = ViewingTeamScoreboardStatusForViewingWeek.LeagueStartNFLWeek;

            // The last reachable week is the smaller of the league's final week and the current
            // NFL week. For example, a league ending in week 17 during NFL week 10 gives 10, and a
            // league ending in week 16 during NFL week 18 gives 16.
            if (ViewingTeamScoreboardStatusForViewingWeek.LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships < SiteSettings.NFLWeek)
            {
                lastViewingWeekAvailable = ViewingTeamScoreboardStatusForViewingWeek.LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships;
            }
            else
            {
                lastViewingWeekAvailable = SiteSettings.NFLWeek;
            }

            // Leagues starting in week 1 show only the NFL week, for example "5". Leagues starting
            // later show the league week with the NFL week in brackets, for example league week 3
            // during NFL week 7 gives "3 (NFL Week 7)".
            if (ViewingTeamScoreboardStatusForViewingWeek.LeagueStartNFLWeek == 1)
            {
                ViewingWeek = scoreboardWeek.ToString();
            }
            else
            {
                ViewingWeek = ViewingTeamScoreboardStatusForViewingWeek.ViewingLeagueWeek.ToString() + " (NFL Week " + scoreboardWeek.ToString() + ")";
            }
        }

        [RelayCommand]
        async Task ShowPreviousLeague()
        {
            // ------------------ Load previous league in the list ----------
            var foundItem = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

            // If the current league is not in the nav list, the command does nothing.
            if (foundItem != null)
            {
                int leaguePositionDesired = 0;
                // ------------------ See if we are at begining of list and if so go to the bottom ----------
                int tempIDx = UsersTeamsForNav.IndexOf(foundItem);

                // Wraps around, so with 4 leagues, index 0 moves to index 3 and index 2 moves to
                // index 1.
                if (tempIDx == 0)
                {
                    leaguePositionDesired = UsersTeamsForNav.Count - 1;
                }
                else
                {
                    leaguePositionDesired = tempIDx - 1;
                }

                // Writes the new league into the shared SiteSettings, since
                // GetSelectedLeagueAndUsersTeamDetails reads LTUID and TeamID from there.
                SiteSettings.LeagueID = UsersTeamsForNav[leaguePositionDesired].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[leaguePositionDesired].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[leaguePositionDesired].LTUID;

                // Order matters: the details call sets viewingLeagueID and viewingTeamID, the
                // status call then fixes the week and its range, and only then is data fetched.
                await GetSelectedLeagueAndUsersTeamDetails();
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }

        }

        [RelayCommand]
        async Task ShowNextLeague()
        {
            // ------------------ Load Next league in the list ----------
            var foundItem = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

            if (foundItem != null)
            {
                int leaguePositionDesired = 0;
                // ------------------ See if we are at Ending of the list and if so go to the top ----------
                int tempIDx = UsersTeamsForNav.IndexOf(foundItem);

                // Wraps around, so with 4 leagues, index 3 moves to index 0 and index 1 moves to
                // index 2.
                if (tempIDx >= UsersTeamsForNav.Count - 1)
                {
                    leaguePositionDesired = 0;
                }
                else
                {
                    leaguePositionDesired = tempIDx + 1;
                }

                SiteSettings.LeagueID = UsersTeamsForNav[leaguePositionDesired].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[leaguePositionDesired].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[leaguePositionDesired].LTUID;

                await GetSelectedLeagueAndUsersTeamDetails();
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        [RelayCommand]
        async Task ShowLeaguesModal()
        {
            TeamSelectorPopupViewModel vm = new(calmedorWebService);
            TeamSelectorPopup modalPage = new(vm);

            // Shows the team selector popup and waits until it closes and returns the chosen
            // LTUID.
            await Mopups.Services.MopupService.Instance.PushAsync(modalPage);

            var selectedLTUID = await modalPage.PopupClosedTask;

            // An LTUID that is not in the nav list leaves the current league and data unchanged.
            TeamSummaryItemForMobile foundItem = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);

            if (foundItem != null)
            {
                SiteSettings.LeagueID = foundItem.LeagueID;
                SiteSettings.TeamID = foundItem.UsersTeamID;
                SiteSettings.LTUID = foundItem.LTUID;

                await GetSelectedLeagueAndUsersTeamDetails();
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        [RelayCommand]
        async Task ShowRoster()
        {
            await Shell.Current.GoToAsync($"setlineuppage");
        }

        [RelayCommand]
        async Task ShowLeagueChat()
        {
            await Shell.Current.GoToAsync($"leaguechatpage");
        }

        [RelayCommand]
        async Task ShowLeague()
        {
            string leagueMenuPage = $"leaguemenupage";
            await Shell.Current.GoToAsync(leagueMenuPage);
        }

        [RelayCommand]
        async Task ShowPreviousWeek()
        {
            // Stepping stops at firstViewingWeekAvailable. Viewing league and team are reset to
            // the user's own, so a team opened through ShowTeamDetails is dropped when the week
            // changes.
            if (scoreboardWeek > firstViewingWeekAvailable)
            {
                scoreboardWeek = scoreboardWeek - 1;
                viewingLeagueID = ViewingLeague.LeagueID;
                viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        [RelayCommand]
        async Task ShowNextWeek()
        {
            // Stepping stops at lastViewingWeekAvailable, which never exceeds the current NFL
            // week. For example, in NFL week 10 the button does nothing once week 10 is shown.
            if (scoreboardWeek < lastViewingWeekAvailable)
            {
                scoreboardWeek = scoreboardWeek + 1;
                viewingLeagueID = ViewingLeague.LeagueID;
                viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
                await GetViewingTeamScoreboardStatusForWeek();
                await UpdateScoreboardData();
            }
        }

        [RelayCommand]
        async Task ShowLessStatsMode()
        {
            // Each mode command sets the same three groups: button styles, underlines and Show*
            // flags, with exactly one tab active, then reloads data. UpdateScoreboardData reads
            // the ShowTeamScores flag, so the flags must be set before it runs.
            LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

            LessStatsUnderlineVisible = true;
            MoreStatsUnderlineVisible = false;
            TeamScoresUnderlineVisible = false;

            ShowLessStats = true;
            ShowMoreStats = false;
            ShowTeamScores = false;

            await UpdateScoreboardData();
        }

        [RelayCommand]
        async Task ShowMoreStatsMode()
        {
            LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

            LessStatsUnderlineVisible = false;
            MoreStatsUnderlineVisible = true;
            TeamScoresUnderlineVisible = false;

            ShowLessStats = false;
            ShowMoreStats = true;
            ShowTeamScores = false;

            // UpdateScoreboardData calls UpdateScoreboardMode again at its start, so the
            // visibility flags end up the same either way.
            UpdateScoreboardMode();

            await UpdateScoreboardData();
        }

        [RelayCommand]
        async Task ShowTeamScoresMode()
        {
            LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

            LessStatsUnderlineVisible = false;
            MoreStatsUnderlineVisible = false;
            TeamScoresUnderlineVisible = true;

            ShowLessStats = false;
            ShowMoreStats = false;
            ShowTeamScores = true;

            await UpdateScoreboardData();
        }

        /// <summary>
        /// Reapplies the tab's visibility flags, then loads the scoreboard for the viewing team and
        /// week. Only in the team-scores tab does it also fetch every team's score, sort and rank
        /// them, and flag the chop and life rows. Any exception is caught and its message kept only
        /// in a local variable, so the previous data stays on screen.
        /// </summary>
        async Task UpdateScoreboardData()
        {
            try
            {
                UpdateScoreboardMode();

                MatchupScoreboardVMInstance = await calmedorWebService.GetMatchupScoreboardVM(new MatchupScoreboardInputModel(viewingLeagueID, scoreboardWeek, viewingTeamID));

                if (ShowTeamScores)
                {
                    // This request carries no team ID, because it returns scores for the whole
                    // league in that week.
                    var allChopScores = await calmedorWebService.GetAllMatchupScores(new MatchupScoreboardInputModel(viewingLeagueID, scoreboardWeek));

                    List<MatchupScoreSummaryForMobile> sortedScores = allChopScores.ToList();

                    // Any sortOrder other than "asc" sorts descending. An unknown column leaves
                    // the server's order as it came. List.Sort is not stable, so rows with equal
                    // values may swap places between refreshes.
                    if (sortOrder == "asc")
                    {
                        switch (sortColumn.ToLower())
                        {
                            case "teamname":
                                sortedScores.Sort((x, y) => x.HomeTeamName.CompareTo(y.HomeTeamName));
                                break;
                            case "teamscore":
                                sortedScores.Sort((x, y) => x.HomeTeamFantasyPoints.CompareTo(y.HomeTeamFantasyPoints));
                                break;
                            case "pmr":
                                sortedScores.Sort((x, y) => x.HomeTeamPMR.CompareTo(y.HomeTeamPMR));
                                break;
                            case "projectedfp":
                                sortedScores.Sort((x, y) => x.HomeTeamProjectedFantasyPoints.CompareTo(y.HomeTeamProjectedFantasyPoints));
                                break;
                        }
                    }
                    else
                    {
                        switch (sortColumn.ToLower())
                        {
                            case "teamname":
                                sortedScores.Sort((x, y) => y.HomeTeamName.CompareTo(x.HomeTeamName));
                                break;
                            case "teamscore":
                                sortedScores.Sort((x, y) => y.HomeTeamFantasyPoints.CompareTo(x.HomeTeamFantasyPoints));
                                break;
                            case "pmr":
                                sortedScores.Sort((x, y) => y.HomeTeamPMR.CompareTo(x.HomeTeamPMR));
                                break;
                            case "projectedfp":
                                sortedScores.Sort((x, y) => y.HomeTeamProjectedFantasyPoints.CompareTo(x.HomeTeamProjectedFantasyPoints));
                                break;
                        }
                    }

                    // The last row after sorting gets the chop line. With the default sort by team
                    // score descending, that is the lowest scorer.
                    if(sortedScores.Count() > 0)
                    {
                        int lastTeamIdx = (int)(sortedScores.Count() - 1);
                        sortedScores[lastTeamIdx].ShowChopLineAboveTeam = true;  
                    }

                    // The row at index Count - 3 is flagged only when there are more than 3 rows.
                    // For example, with 8 teams the chop line marks index 7 (rank 8) and the life
                    // line marks index 5 (rank 6).
                    if (sortedScores.Count() > 3)
                    {
                        int secondToLastTeamIdx = sortedScores.Count() - 3;
                        sortedScores[secondToLastTeamIdx].ShowLifeLineAboveTeam = true;
                    }

                    // Ranks are assigned after sorting and are 1-based, so they follow the chosen
                    // column. Sorted by name ascending, rank 1 is the first team alphabetically,
                    // not the top scorer.
                    for (int i = 0; i < sortedScores.Count(); i++)
                    {
                        sortedScores[i].Rank = i + 1;
                    }

                    // The bound collection is replaced in one call on the main thread, because the
                    // timer can trigger this method and bound collections must change on the UI
                    // thread.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Matchups.ReplaceRange(sortedScores);
                    });
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
        }

        [RelayCommand]
        async Task ShowTeamDetails(MatchupScoreSummaryForMobile? matchupScoreSummary)
        {
            // Switches the scoreboard to the tapped row's team, leaves head-to-head mode and opens
            // the less-stats tab, which reloads the data.
            viewingTeamID = matchupScoreSummary.HomeTeamID;

            if (matchupMode == true)
            {
                matchupMode = false;
                UpdateScoreboardMode();
            }

            await ShowLessStatsMode();
        }

        [RelayCommand]
        async Task ShowMyTeam()
        {
            // Returns from another team to the user's own team in the viewing league, then reloads
            // the week status and the data.
            viewingLeagueID = ViewingLeague.LeagueID;
            viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
            await GetViewingTeamScoreboardStatusForWeek();
            await UpdateScoreboardData();
        }

        /// <summary>
        /// Clears all three team-detail flags, then sets exactly one of them by precedence: less
        /// stats, then more stats, otherwise team scores. So when no tab flag is set yet, the
        /// team-scores detail is shown.
        /// </summary>
        void UpdateScoreboardMode()
        {
            ShowTeamDetailsLessStats = false;
            ShowTeamDetailsMoreStats = false;
            ShowTeamDetailsTeamScores = false;

            ShowWeekSelector = true;
            ShowTeamHeader = true;

            ShowStatsDetailLevelMenuSection = true;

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
                    ShowTeamDetailsTeamScores = true;
                }
        }

        async Task updateUnreadChatMessageStatus()
        {
            try
            {
                ChatInputModel input = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
                ResponseModel response = await calmedorWebService.CheckForUnreadLeagueChatMessage(input);

                // The alert is changed only on a successful response. Otherwise, or on an
                // exception, it keeps its previous value.
                if (response.Status)
                {
                    ShowUnreadChatMessagesAlert = Convert.ToBoolean(response.Data);
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message; ;
            }
        }

        /// <summary>
        /// Creates the refresh timer only when none is marked running. The timer fires immediately
        /// and then every 30 seconds, and each tick posts a scoreboard and chat refresh to the main
        /// thread. A tick that sees keepRunningTimerFunctions false only marks the timer stopped.
        /// </summary>
        void setupTimerFunctions()
        {
            try
            {
                if (timerFunctionsStopped)
                {
                    // The timer is stored on SiteSettings, which is where Disappearing looks for
                    // it to dispose it.
                    SiteSettings._refreshScoreboardTimer = new Timer((s) =>
                    {
                        if (keepRunningTimerFunctions == true)
                        {
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                await UpdateScoreboardData();
                                await updateUnreadChatMessageStatus();
                            });
                        }

                        if (keepRunningTimerFunctions == false)
                        {
                            timerFunctionsStopped = true;
                        }

                    }, null, TimeSpan.Zero, TimeSpan.FromSeconds(30));

                    timerFunctionsStopped = false;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same timer setup as setupTimerFunctions, but without the timerFunctionsStopped check, so
        /// it always creates and stores a new timer.
        /// </summary>
        async public void restartTimerFunctions()
        {
            try
            {
                SiteSettings._refreshScoreboardTimer = new Timer((s) =>
                {
                    if (keepRunningTimerFunctions == true)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await UpdateScoreboardData();
                            await updateUnreadChatMessageStatus();
                        });
                    }

                    if (keepRunningTimerFunctions == false)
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

        [RelayCommand]
        async Task ShowPlayerCard(ScoreboardPlayerViewModel playerSelected)
        {
            // A tap with no player selected is ignored.
            if (playerSelected == null)
            {
                return;
            }

            // The player card page receives the league from SiteSettings and the tapped player's
            // ID as query values.
            string playerCardPage = $"playercardpage?SourcePageID={1}&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(playerCardPage);
        }

        [RelayCommand]
        async Task Close()
        {
            // ".." navigates back one level in the Shell navigation stack.
            await Shell.Current.GoToAsync($"..");
        }

        [RelayCommand]
        async Task Disappearing()
        {
            try
            {
                // Clearing keepRunningTimerFunctions makes any tick still in flight skip its
                // refresh. Setting timerFunctionsStopped lets the next Appearing create a fresh
                // timer.
                keepRunningTimerFunctions = false;
                timerFunctionsStopped = true;

                if (SiteSettings._refreshScoreboardTimer != null)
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

        [RelayCommand]
        async Task SortByColumn(string newSortColumn)
        {
            // Default sort order based on the column (asc for text, desc for numbers)
            string defaultSortOrder = "asc";

            // pmr, projectedfp and teamscore are numeric columns and start descending. Every other
            // column, including teamname, starts ascending.
            switch (newSortColumn.ToLower())
            {
                case "pmr":
                case "projectedfp":
                case "teamscore":
                    defaultSortOrder = "desc";
                    break;
            }

            // If clicking the same column, toggle between asc and desc
            if (newSortColumn == sortColumn)
            {
                // Tapping teamscore while it is sorted descending switches it to ascending. The
                // check is case-sensitive while the switch above is not, so the same name in
                // different casing counts as a new column and gets its default order.
                sortOrder = sortOrder == "asc" ? "desc" : "asc";
            }
            else
            {
                // If clicking a different column, use the default sort order for that column
                sortOrder = defaultSortOrder;
            }

            // Update current sort column
            sortColumn = newSortColumn;

            await UpdateScoreboardData();
        }

    }
}

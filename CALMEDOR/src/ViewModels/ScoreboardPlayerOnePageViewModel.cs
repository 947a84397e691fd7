/*
 * Drives a fantasy scoreboard page: on appearing it loads the user's teams, picks the league, team
 * and week to show, applies the league's theme colours and styles, then loads scoreboard data for
 * the chosen view. League, team and week choices are shared with the rest of the app through the
 * static SiteSettings values, which the league navigation commands overwrite before reloading.
 * Three view modes (less stats, more stats, team scores) set mutually exclusive flags, and
 * UpdateScoreboardData reads those flags to choose which service call to make. A 30-second timer
 * re-runs UpdateScoreboardData on the main thread until Disappearing stops it. Appearing must run
 * first, since every other command reads the team list and league details it fills.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels;

[QueryProperty("ScoreboardWeekOnOpen", "ScoreboardWeekOnOpen")]
[QueryProperty("ScoreboardTeamIDOnOpen", "ScoreboardTeamIDOnOpen")]
[ObservableObject]
public partial class ScoreboardPlayerOnePageViewModel : BaseViewModel
{
    /// <summary>
    /// Injected service behind every remote call here; it is also handed on to the team selector
    /// popup.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    private bool isBusy;

    /// <summary>
    /// Scoreboard week being viewed; 0 means not chosen yet, which
    /// GetSelectedLeagueAndUsersTeamDetails checks.
    /// </summary>
    private int scoreboardWeek = 0;

    /// <summary>
    /// League and team passed to the scoreboard calls; they can point at another team's matchup
    /// while ViewingLeagueUsersTeamDetails still holds the user's own team.
    /// </summary>
    private int viewingLeagueID;

    private int viewingTeamID;

    /// <summary>
    /// Bounds for ShowPreviousWeek and ShowNextWeek, refreshed on each status fetch.
    /// </summary>
    private int firstViewingWeekAvailable;

    private int lastViewingWeekAvailable;

    [ObservableProperty]
    private string viewingWeek = string.Empty;

    /// <summary>
    /// The first flag asks the timer callback to keep refreshing; the second records that no timer
    /// is running, so setupTimerFunctions may create one.
    /// </summary>
    private bool keepRunningTimerFunctions = true;
    private bool timerFunctionsStopped = true;

    [ObservableProperty]
    private bool lessStatsUnderlineVisible;

    [ObservableProperty]
    private bool moreStatsUnderlineVisible;

    [ObservableProperty]
    private bool teamScoresUnderlineVisible;

    [ObservableProperty]
    private Style lessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

    [ObservableProperty]
    private Style moreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

    [ObservableProperty]
    private Style teamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

    [ObservableProperty]
    private Style leaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

    [ObservableProperty]
    private bool showLessStats;

    [ObservableProperty]
    private bool showMoreStats;

    [ObservableProperty]
    private bool showTeamScores;

    [ObservableProperty]
    private bool showWeekSelector;

    [ObservableProperty]
    private List<TeamSummaryItemForMobile> usersTeamsForNav;

    [ObservableProperty]
    private ObservableRangeCollection<MatchupScoreSummaryForMobile> matchups = new();

    [ObservableProperty]
    private TeamSummaryItemForMobile viewingLeague;

    [ObservableProperty]
    private LeagueDetailsVMForMobile viewingLeagueDetails;

    [ObservableProperty]
    private LeagueDetailsVMForMobileTeamInfo viewingLeagueUsersTeamDetails;

    [ObservableProperty]
    private TeamScoreboardStatusVM viewingTeamScoreboardStatusForViewingWeek;

    [ObservableProperty]
    private MatchupScoreboardViewModelForMobile matchupScoreboardVMInstance;

    [ObservableProperty]
    private bool showTeamHeader;

    [ObservableProperty]
    private bool showStatsDetailLevelMenuSection;

    [ObservableProperty]
    private bool showTeamDetailsLessStats;

    [ObservableProperty]
    private bool showTeamDetailsMoreStats;

    [ObservableProperty]
    private bool showTeamDetailsTeamScores;

    /// <summary>
    /// Mirrors the status's TeamInH2HMatchup, or is set directly by the matchup and team detail
    /// commands.
    /// </summary>
    private bool matchupMode = false;

    [ObservableProperty]
    private bool displayShowMyTeamSection = false;

    [ObservableProperty]
    private TeamContestScoreForMobile usersTeamContestScore;

    [ObservableProperty]
    private Microsoft.Maui.Graphics.Color themeColor1;
    [ObservableProperty]
    private Microsoft.Maui.Graphics.Color themeColor2;
    [ObservableProperty]
    private Microsoft.Maui.Graphics.Color themeColor3;
    [ObservableProperty]
    private Microsoft.Maui.Graphics.Color themeColor4;

    [ObservableProperty]
    private Style? themedTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Style;

    [ObservableProperty]
    private Style? themedSmallTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Style;

    [ObservableProperty]
    private Brush dynamicGradientBrush;

    /// <summary>
    /// Filled from the QueryProperty attributes before Appearing reads them.
    /// </summary>
    public int ScoreboardWeekOnOpen { get; set; }
    public int ScoreboardTeamIDOnOpen { get; set; }

    public ScoreboardPlayerOnePageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        // Any failure in this sequence ends setup quietly; the finally block still starts the
        // refresh timer and clears IsBusy.
        try
        {
            IsBusy = true;
            keepRunningTimerFunctions = true;

            // The nav list must be loaded before GetSelectedLeagueAndUsersTeamDetails, which
            // searches it by LTUID.
            var resultsFromGetUsersTeamsForNav = await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID));
            UsersTeamsForNav = resultsFromGetUsersTeamsForNav.ToList();

            // Determine Starting Viewing Team ID
            await GetSelectedLeagueAndUsersTeamDetails();

            // Set starting viewing week
            if (ViewingLeagueDetails.WeeklyChallengeLeague)
            {
                // Weekly challenge leagues always open on week 1, overriding any requested week;
                // otherwise a requested week of 0 falls back to the current SiteSettings.NFLWeek.
                scoreboardWeek = 1;
            }
            else if (ScoreboardWeekOnOpen == 0)
            {
                scoreboardWeek = SiteSettings.NFLWeek;
            }
            else
            {
                scoreboardWeek = ScoreboardWeekOnOpen;
            }

            // Set starting viewing team
            if (ScoreboardTeamIDOnOpen == 0)
            {
                // Overrides the team ID set by GetSelectedLeagueAndUsersTeamDetails when a team
                // was passed in navigation.
                viewingTeamID = SiteSettings.TeamID;
            }
            else
            {
                viewingTeamID = ScoreboardTeamIDOnOpen;
            }

            // Set ThemeColors for League
            PlayerOneInputModel playerOneInputModel = new()
            {
                SessionID = SiteSettings.SessionID,
                LeagueID = SiteSettings.LeagueID,
            };

            // Theme values come from the league in SiteSettings, not from the viewed team.
            var TeamCssForLeague = await calmedorWebService.GetPlayerOneThemeForLeague(playerOneInputModel);

            // Resource keys are built from the league's CSS name; for a CssName of "Blue" the keys
            // are "teamNameLabel_Blue" and "teamNameLabelSmall_Blue", and those keys must exist in
            // the application resources.
            var teamNameLabelStyle = "teamNameLabel_" + TeamCssForLeague.CssName;
            var teamNameLabelSmallStyle = "teamNameLabelSmall_" + TeamCssForLeague.CssName;

            ThemedTeamNameLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources[teamNameLabelStyle];
            ThemedSmallTeamNameLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources[teamNameLabelSmallStyle];

            // Color.FromArgb parses each theme value as a hex colour string.
            ThemeColor1 = Microsoft.Maui.Graphics.Color.FromArgb(TeamCssForLeague.Color1);
            ThemeColor2 = Microsoft.Maui.Graphics.Color.FromArgb(TeamCssForLeague.Color2);
            ThemeColor3 = Microsoft.Maui.Graphics.Color.FromArgb(TeamCssForLeague.Color3);
            ThemeColor4 = Microsoft.Maui.Graphics.Color.FromArgb(TeamCssForLeague.Color4);

            // Background gradient runs from colour 3 at the top to colour 1 at the bottom.
            UpdateGradientColors(ThemeColor3, ThemeColor1);

            // Get Scoreboard Status for viewing team
            await GetViewingTeamScoreboardStatusForWeek();

            // Selecting the default mode also performs the first scoreboard data load.
            await ShowLessStatsMode();
        }
        catch (Exception)
        {
            return;
        }
        finally
        {
            setupTimerFunctions();
            IsBusy = false;
        }
    }

    /// <summary>
    /// Resolves the league entry from the nav list by SiteSettings.LTUID, downloads its details,
    /// finds the user's team by SiteSettings.TeamID, then copies both IDs into the viewing fields.
    /// Both lookups are expected to find a match, since their IDs are read at the end.
    /// </summary>
    private async Task GetSelectedLeagueAndUsersTeamDetails()
    {
        ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

        var inputModel = new LeagueDetailsInputModel(
            SiteSettings.SessionID,
            SiteSettings.LTUID);

        ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(inputModel);

        ViewingLeagueUsersTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == SiteSettings.TeamID);

        // An unset week (0) becomes 1 for weekly challenge leagues or the current NFL week
        // otherwise; a set week is kept unless the league is a weekly challenge, which forces week
        // 1.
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
    }

    /// <summary>
    /// Asks the service for the viewed team's status in the current week, then derives the week,
    /// the scoreboard mode, the navigable week range and the week label from it.
    /// </summary>
    private async Task GetViewingTeamScoreboardStatusForWeek()
    {
        var inputModel = new MatchupScoreboardInputModel(viewingLeagueID, scoreboardWeek, viewingTeamID);
        ViewingTeamScoreboardStatusForViewingWeek = await calmedorWebService.GetTeamScoreboardStatusForWeek(inputModel);

        // The service can answer for a different week than requested; adopting it keeps later
        // previous and next steps relative to what is shown.
        if (ViewingTeamScoreboardStatusForViewingWeek.ViewingNFLWeek != scoreboardWeek)
        {
            scoreboardWeek = ViewingTeamScoreboardStatusForViewingWeek.ViewingNFLWeek;
        }

        // The layout flags are only recalculated when the head-to-head state actually changes.
        if (matchupMode != ViewingTeamScoreboardStatusForViewingWeek.TeamInH2HMatchup)
        {
            matchupMode = ViewingTeamScoreboardStatusForViewingWeek.TeamInH2HMatchup;
            UpdateScoreboardMode();
        }

        firstViewingWeekAvailable = ViewingTeamScoreboardStatusForViewingWeek.LeagueStartNFLWeek;

        // The last navigable week is the earlier of the league's final week and the current NFL
        // week; for example a final week of 17 with NFL week 10 gives 10, and a final week of 14
        // with NFL week 16 gives 14.
        if (ViewingTeamScoreboardStatusForViewingWeek.LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships < SiteSettings.NFLWeek)
        {
            lastViewingWeekAvailable = ViewingTeamScoreboardStatusForViewingWeek.LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships;
        }
        else
        {
            lastViewingWeekAvailable = SiteSettings.NFLWeek;
        }

        // Leagues starting at week 1 show just the number; otherwise the label pairs the league
        // week with the NFL week, e.g. league week 3 in NFL week 7 reads "3 (NFL Week 7)".
        if (ViewingTeamScoreboardStatusForViewingWeek.LeagueStartNFLWeek == 1)
        {
            ViewingWeek = scoreboardWeek.ToString();
        }
        else
        {
            ViewingWeek = ViewingTeamScoreboardStatusForViewingWeek.ViewingLeagueWeek + " (NFL Week " + scoreboardWeek.ToString() + ")";
        }
    }

    [RelayCommand]
    async Task ShowPreviousLeague()
    {
        // Moves one step back through the nav list, wrapping around; with three teams, index 0
        // goes to 2. Nothing happens if the current LTUID is not in the list.
        var targetTeam = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

        if (targetTeam != null)
        {
            int targetIndex = 0;
            int oldIndex = UsersTeamsForNav.IndexOf(targetTeam);

            if (oldIndex == 0)
            {
                targetIndex = UsersTeamsForNav.Count - 1;
            }
            else
            {
                targetIndex = oldIndex - 1;
            }

            // SiteSettings holds the selection that GetSelectedLeagueAndUsersTeamDetails reads, so
            // it is written before the reload.
            SiteSettings.LeagueID = UsersTeamsForNav[targetIndex].LeagueID;
            SiteSettings.TeamID = UsersTeamsForNav[targetIndex].UsersTeamID;
            SiteSettings.LTUID = UsersTeamsForNav[targetIndex].LTUID;

            // Order matters: details set the viewing IDs, status uses them to set the week and
            // mode, and only then is data loaded.
            await GetSelectedLeagueAndUsersTeamDetails();
            await GetViewingTeamScoreboardStatusForWeek();
            await UpdateScoreboardData();
        }
    }

    [RelayCommand]
    async Task ShowNextLeague()
    {
        var targetTeam = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

        if (targetTeam != null)
        {
            int targetIndex = 0;
            int oldIndex = UsersTeamsForNav.IndexOf(targetTeam);

            // Moving forward from the last index wraps to 0; with three teams, index 2 goes to 0.
            if (oldIndex >= UsersTeamsForNav.Count - 1)
            {
                targetIndex = 0;
            }
            else
            {
                targetIndex = oldIndex + 1;
            }

            SiteSettings.LeagueID = UsersTeamsForNav[targetIndex].LeagueID;
            SiteSettings.TeamID = UsersTeamsForNav[targetIndex].UsersTeamID;
            SiteSettings.LTUID = UsersTeamsForNav[targetIndex].LTUID;

            await GetSelectedLeagueAndUsersTeamDetails();
            await GetViewingTeamScoreboardStatusForWeek();
            await UpdateScoreboardData();
        }
    }

    [RelayCommand]
    async Task ShowLeaguesModal()
    {
        // Waits until the popup closes and reports an LTUID; an LTUID not found in the nav list
        // leaves the current league unchanged.
        TeamSelectorPopupViewModel modalViewModel = new TeamSelectorPopupViewModel(this.calmedorWebService);
        var modalPage = new Pages.TeamSelectorPopup(modalViewModel);

        await Mopups.Services.MopupService.Instance.PushAsync(modalPage);

        string selectedLTUID = await modalPage.PopupClosedTask;

        var targetTeam = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);

        if (targetTeam != null)
        {
            SiteSettings.LeagueID = targetTeam.LeagueID;
            SiteSettings.TeamID = targetTeam.UsersTeamID;
            SiteSettings.LTUID = targetTeam.LTUID;

            await GetSelectedLeagueAndUsersTeamDetails();
            await GetViewingTeamScoreboardStatusForWeek();
            await UpdateScoreboardData();
        }
    }

    [RelayCommand]
    async Task ShowRoster()
    {
        var destination = "setlineupplayeronepage";
        await Shell.Current.GoToAsync(destination);
    }

    [RelayCommand]
    async Task ShowLeague()
    {
        var destination = "leaguemenupage";
        await Shell.Current.GoToAsync(destination);
    }

    [RelayCommand]
    async Task ShowPreviousWeek()
    {
        if (scoreboardWeek > firstViewingWeekAvailable)
        {
            scoreboardWeek -= 1;
            viewingLeagueID = ViewingLeague.LeagueID;
            viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
            await GetViewingTeamScoreboardStatusForWeek();
            await UpdateScoreboardData();
        }
    }

    [RelayCommand]
    async Task ShowNextWeek()
    {
        // Weekly challenge leagues only have week 1, so forward navigation is blocked.
        if (ViewingLeagueDetails.WeeklyChallengeLeague)
        {
            return;
        }

        // Capped at lastViewingWeekAvailable, which never passes the current NFL week.
        if (scoreboardWeek < lastViewingWeekAvailable)
        {
            scoreboardWeek += 1;
            viewingLeagueID = ViewingLeague.LeagueID;
            viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;
            await GetViewingTeamScoreboardStatusForWeek();
            await UpdateScoreboardData();
        }
    }

    [RelayCommand]
    async Task ShowLessStatsMode()
    {
        LessStatsButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
        MoreStatsButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        TeamScoresButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        LeaderboardButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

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
        LessStatsButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        MoreStatsButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
        TeamScoresButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        LeaderboardButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

        LessStatsUnderlineVisible = false;
        MoreStatsUnderlineVisible = true;
        TeamScoresUnderlineVisible = false;

        ShowLessStats = false;
        ShowMoreStats = true;
        ShowTeamScores = false;

        // UpdateScoreboardData calls UpdateScoreboardMode again, so the layout is recalculated
        // twice here.
        UpdateScoreboardMode();
        await UpdateScoreboardData();
    }

    [RelayCommand]
    async Task ShowTeamScoresMode()
    {
        LessStatsButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        MoreStatsButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        TeamScoresButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
        LeaderboardButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

        LessStatsUnderlineVisible = false;
        MoreStatsUnderlineVisible = false;
        TeamScoresUnderlineVisible = true;

        ShowLessStats = false;
        ShowMoreStats = false;
        ShowTeamScores = true;

        await UpdateScoreboardData();
    }

    /// <summary>
    /// Both stats modes load one team's matchup scoreboard, so the team ID is sent; the team scores
    /// mode loads every matchup in the league for the week. Errors are swallowed, which keeps the
    /// timer callback from failing.
    /// </summary>
    private async Task UpdateScoreboardData()
    {
        try
        {
            UpdateScoreboardMode();

            if((ShowLessStats) || (ShowMoreStats))
            {
                var inputModel = new MatchupScoreboardInputModel(viewingLeagueID, scoreboardWeek, viewingTeamID);
                MatchupScoreboardVMInstance = await calmedorWebService.GetMatchupScoreboardVM(inputModel);
            }
            else
            {
                var inputModel = new MatchupScoreboardInputModel(viewingLeagueID, scoreboardWeek);
                var resultsFromGetAllMatchupScores = await calmedorWebService.GetAllMatchupScores(inputModel);

                // Replaces the list's contents rather than the collection instance, so bindings to
                // Matchups stay attached.
                Matchups.ReplaceRange(resultsFromGetAllMatchupScores);
            }
        }
        catch
        {
            return;
        }
    }

    [RelayCommand]
    async Task ShowMatchupDetails(MatchupScoreSummaryForMobile matchupScoreSummary)
    {
        viewingTeamID = matchupScoreSummary.HomeTeamID;
        if (matchupMode == false)
        {
            matchupMode = true;
            UpdateScoreboardMode();
        }
        await ShowLessStatsMode();
    }

    [RelayCommand]
    async Task ShowTeamDetails(MatchupScoreSummaryForMobile matchupScoreSummary)
    {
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
        viewingLeagueID = ViewingLeague.LeagueID;
        viewingTeamID = ViewingLeagueUsersTeamDetails.TeamID;

        await GetViewingTeamScoreboardStatusForWeek();
        await UpdateScoreboardData();
    }

    /// <summary>
    /// Resets all layout flags, then turns on exactly one team detail flag: less stats wins over
    /// more stats, and team scores is used when neither is set. The week selector and stats menu
    /// are always shown and the team header always hidden.
    /// </summary>
    private void UpdateScoreboardMode()
    {
        ShowTeamDetailsLessStats = false;
        ShowTeamDetailsMoreStats = false;
        ShowTeamDetailsTeamScores = false;

        ShowWeekSelector = true;
        ShowTeamHeader = false;
        ShowStatsDetailLevelMenuSection = true;

        // Determine which stats to show
        if (ShowLessStats)
        {
            ShowTeamDetailsLessStats = true;
        }
        else
        {
            if (ShowMoreStats)
            {
                ShowTeamDetailsMoreStats = true;
            }
            else
            {
                ShowTeamDetailsTeamScores = true;
            }
        }
    }

    /// <summary>
    /// Only creates a timer when none is marked running, so repeated appearances do not start a
    /// second one while the first is active.
    /// </summary>
    private void setupTimerFunctions()
    {
        try
        {
            if(timerFunctionsStopped)
            {
                // The timer is stored in SiteSettings so Disappearing can dispose it; a due time
                // of zero fires the first tick at once, then every 30 seconds.
                SiteSettings._refreshScoreboardTimer = new System.Threading.Timer((s) =>
                {
                    if (keepRunningTimerFunctions)
                    {
                        // Callbacks run on a thread-pool thread; the refresh is sent to the main
                        // thread because it changes bound properties.
                        MainThread.BeginInvokeOnMainThread(() => UpdateScoreboardData());
                    }

                    // Once asked to stop, the callback marks the timer stopped so a later setup
                    // call creates a new one.
                    if (keepRunningTimerFunctions == false)
                    {
                        timerFunctionsStopped = true;
                    }
                },
                  null,
                  TimeSpan.Zero,
                  TimeSpan.FromSeconds(30));

                timerFunctionsStopped = false;
            }
        }
        catch (Exception)
        {
            return;
        }
    }

    /// <summary>
    /// Unlike setupTimerFunctions, this creates a new timer without checking timerFunctionsStopped
    /// and leaves keepRunningTimerFunctions as it is.
    /// </summary>
    public async void restartTimerFunctions()
    {
        try
        {
            SiteSettings._refreshScoreboardTimer = new System.Threading.Timer((s) =>
            {
                if (keepRunningTimerFunctions)
                {
                    MainThread.BeginInvokeOnMainThread(() => UpdateScoreboardData());
                }

                if (keepRunningTimerFunctions == false)
                {
                    timerFunctionsStopped = true;
                }
            },
              null,
              TimeSpan.Zero,
              TimeSpan.FromSeconds(30));

            timerFunctionsStopped = false;
        }
        catch (Exception)
        {
            return;
        }
    }

    [RelayCommand]
    async Task ShowPlayerCard(ScoreboardPlayerViewModel playerSelected)
    {
        // A null selection, such as one raised when nothing is tapped, is ignored.
        if (playerSelected == null)
        {
            return;
        }

        var urlPath = "playercardpage";
        // Passes the league from SiteSettings rather than viewingLeagueID, with SourcePageID 1 and
        // the tapped player's ID.
        var destination = $"{urlPath}?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";

        await Shell.Current.GoToAsync(destination);
    }

    [RelayCommand]
    async Task Close()
    {
        // ".." goes back one level in the Shell navigation stack.
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    async Task Disappearing()
    {
        try
        {
            // Both flags are set before disposing so that any callback already under way stops
            // refreshing, and the next Appearing is allowed to create a new timer.
            keepRunningTimerFunctions = false;
            timerFunctionsStopped = true;

            if (SiteSettings._refreshScoreboardTimer != null)
            {
                SiteSettings._refreshScoreboardTimer.Dispose();
            }
        }
        catch (Exception)
        {
            return;
        }
    }

    [RelayCommand]
    async Task Swipe(object swipeInfo)
    {

    }

    /// <summary>
    /// Builds a vertical two-stop gradient from a start colour at the top to an end colour at the
    /// bottom and publishes it through DynamicGradientBrush for binding.
    /// </summary>
    public void UpdateGradientColors(Microsoft.Maui.Graphics.Color startColor, Microsoft.Maui.Graphics.Color endColor)
    {
        // Create a LinearGradientBrush with the desired colors
        LinearGradientBrush gradient = new LinearGradientBrush
        {
            StartPoint = new Microsoft.Maui.Graphics.Point(0, 0),
            EndPoint = new Microsoft.Maui.Graphics.Point(0, 1), // Gradient from top to bottom
            GradientStops = new GradientStopCollection
            {
                new GradientStop { Color = startColor, Offset = 0.0f },
                new GradientStop { Color = endColor, Offset = 1.0f }
            }
        };

        // Update the binding property with the gradient brush
        DynamicGradientBrush = gradient;
    }

}

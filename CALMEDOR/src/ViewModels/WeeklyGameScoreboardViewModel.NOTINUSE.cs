/*
 * Runs a weekly scoreboard screen that shows either the viewed team's matchup or the whole
 * league's scores for one week, all fetched from the web API service. When the page appears it
 * checks connectivity, loads the user's teams, resolves the current league and team from the
 * App-wide ids, and starts a ten-second refresh timer that Disappearing stops. Switching league by
 * previous, next or popup writes App.leagueID, App.teamID and App.ltuid, then reloads through
 * updateViewForSelectedLeague, which chains into the scoreboard fetch for the team. Three
 * exclusive modes (less stats, more stats, team scores) set button styles, underlines and
 * visibility flags, and the active mode decides what UpdateScoreboardData fetches.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using MvvmHelpers;
using System.Threading.Tasks;
using MvvmHelpers.Commands;

using CALMEDOR.Views;

using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Constants;

using System.Linq;

using Rg.Plugins.Popup.Services;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Every bindable property goes through SetProperty, so the page is notified whenever a flag or
    /// a loaded object is replaced.
    /// </summary>
    public class WeeklyGameScoreboardViewModelNOTINUSE : ViewModelBase
    {
        /// <summary>
        /// The user's teams in the order the service returns them; previous and next league
        /// navigation step through this order and wrap at both ends.
        /// </summary>
        List<TeamSummaryItemForMobile> usersTeamsForNav;
        public List<TeamSummaryItemForMobile> UsersTeamsForNav
        {
            get { return usersTeamsForNav; }
            set { SetProperty(ref usersTeamsForNav, value); }
        }

        TeamSummaryItemForMobile viewingLeague;
        public TeamSummaryItemForMobile ViewingLeague
        {
            get { return viewingLeague; }
            set { SetProperty(ref viewingLeague, value); }
        }

        /// <summary>
        /// Supplies the Teams list used to find the viewed team and the LeagueID used by every
        /// refresh request.
        /// </summary>
        LeagueDetailsVMForMobile viewingLeagueDetails;
        public LeagueDetailsVMForMobile ViewingLeagueDetails
        {
            get { return viewingLeagueDetails; }
            set { SetProperty(ref viewingLeagueDetails, value); }
        }

        /// <summary>
        /// The entry of ViewingLeagueDetails.Teams whose TeamID equals App.teamID; its TeamID is
        /// sent with the scoreboard and matchup requests.
        /// </summary>
        LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;
        public LeagueDetailsVMForMobileTeamInfo ViewingLeagueTeamDetails
        {
            get { return viewingLeagueTeamDetails; }
            set { SetProperty(ref viewingLeagueTeamDetails, value); }
        }

        /// <summary>
        /// Starts true, so the view assumes a connection until Appearing reads the real state.
        /// </summary>
        bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            // NetworkConnectionNotFound is derived from this field and has no setter, so its
            // change must be raised here by hand.
            set { SetProperty(ref networkConnectionFound, value);                 OnPropertyChanged(nameof(NetworkConnectionNotFound)); }
        }
        public bool NetworkConnectionNotFound { get { return !networkConnectionFound; } }

        /// <summary>
        /// Its ViewingTeamInH2HMatchup decides between the matchup layout and the team layout, and
        /// DisplayScoreboardDetails reads it, so it must be loaded before that method runs.
        /// </summary>
        ScoreboardVM scoreboardVMInstance;
        public ScoreboardVM ScoreboardVMInstance
        {
            get { return scoreboardVMInstance; }
            set { SetProperty(ref scoreboardVMInstance, value); }
        }

        /// <summary>
        /// Filled only while the less stats or more stats mode is active.
        /// </summary>
        MatchupScoreboardViewModelForMobile matchupScoreboardVMInstance;
        public MatchupScoreboardViewModelForMobile MatchupScoreboardVMInstance
        {
            get { return matchupScoreboardVMInstance; }
            set { SetProperty(ref matchupScoreboardVMInstance, value); }
        }

        /// <summary>
        /// The three button styles are read from the application resources when the view model is
        /// built, so these keys must already exist in Application.Current.Resources at that point.
        /// </summary>
        Style lessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        public Style LessStatsButtonStyle
        {
            get { return lessStatsButtonStyle; }
            set { SetProperty(ref lessStatsButtonStyle, value); }
        }

        Style moreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        public Style MoreStatsButtonStyle
        {
            get { return moreStatsButtonStyle; }
            set { SetProperty(ref moreStatsButtonStyle, value); }
        }

        Style teamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        public Style TeamScoresButtonStyle
        {
            get { return teamScoresButtonStyle; }
            set { SetProperty(ref teamScoresButtonStyle, value); }
        }

        /// <summary>
        /// The three underline flags mirror which mode button is active; the mode methods set
        /// exactly one of them to true.
        /// </summary>
        bool lessStatsUnderlineVisible = false;
        public bool LessStatsUnderlineVisible
        {
            get { return lessStatsUnderlineVisible; }
            set { SetProperty(ref lessStatsUnderlineVisible, value); }
        }

        bool moreStatsUnderlineVisible = false;
        public bool MoreStatsUnderlineVisible
        {
            get { return moreStatsUnderlineVisible; }
            set { SetProperty(ref moreStatsUnderlineVisible, value); }
        }

        bool teamScoresUnderlineVisible = false;
        public bool TeamScoresUnderlineVisible
        {
            get { return teamScoresUnderlineVisible; }
            set { SetProperty(ref teamScoresUnderlineVisible, value); }
        }

        /// <summary>
        /// The three mode flags; after any mode method runs exactly one is true, and before the
        /// first one runs all are false.
        /// </summary>
        bool showLessStats = false;
        public bool ShowLessStats
        {
            get { return showLessStats; }
            set { SetProperty(ref showLessStats, value); }
        }

        bool showMoreStats = false;
        public bool ShowMoreStats 
        {
            get { return showMoreStats; }
            set { SetProperty(ref showMoreStats, value); }
        }

        bool showTeamScores = false;
        public bool ShowTeamScores
        {
            get { return showTeamScores; }
            set { SetProperty(ref showTeamScores, value); }
        }

        /// <summary>
        /// Set by updateViewForSelectedLeagueTeam once the scoreboard is loaded; both layouts show
        /// the week selector and menu section, and only the header differs.
        /// </summary>
        bool showWeekSelector = false;
        public bool ShowWeekSelector
        {
            get { return showWeekSelector; }
            set { SetProperty(ref showWeekSelector, value); }
        }

        bool showMatchupHeader = false;
        public bool ShowMatchupHeader
        {
            get { return showMatchupHeader; }
            set { SetProperty(ref showMatchupHeader, value); }
        }

        bool showTeamHeader = false;
        public bool ShowTeamHeader
        {
            get { return showTeamHeader; }
            set { SetProperty(ref showTeamHeader, value); }
        }

        bool showStatsDetailLevelMenuSection = false;
        public bool ShowStatsDetailLevelMenuSection
        {
            get { return showStatsDetailLevelMenuSection; }
            set { SetProperty(ref showStatsDetailLevelMenuSection, value); }
        }

        /// <summary>
        /// Six detail flags, one per layout and mode pair; DisplayScoreboardDetails clears all of
        /// them and then sets at most one.
        /// </summary>
        bool showMatchupDetailsLessStats = false;
        public bool ShowMatchupDetailsLessStats
        {
            get { return showMatchupDetailsLessStats; }
            set { SetProperty(ref showMatchupDetailsLessStats, value); }
        }

        bool showMatchupDetailsMoreStats = false;
        public bool ShowMatchupDetailsMoreStats
        {
            get { return showMatchupDetailsMoreStats; }
            set { SetProperty(ref showMatchupDetailsMoreStats, value); }
        }

        bool showTeamDetailsLessStats = false;
        public bool ShowTeamDetailsLessStats
        {
            get { return showTeamDetailsLessStats; }
            set { SetProperty(ref showTeamDetailsLessStats, value); }
        }

        bool showTeamDetailsMoreStats = false;
        public bool ShowTeamDetailsMoreStats
        {
            get { return showTeamDetailsMoreStats; }
            set { SetProperty(ref showTeamDetailsMoreStats, value); }
        }

        bool showMatchupDetailsTeamScores = false;
        public bool ShowMatchupDetailsTeamScores
        {
            get { return showMatchupDetailsTeamScores; }
            set { SetProperty(ref showMatchupDetailsTeamScores, value); }
        }

        bool showTeamDetailsTeamScores = false;
        public bool ShowTeamDetailsTeamScores
        {
            get { return showTeamDetailsTeamScores; }
            set { SetProperty(ref showTeamDetailsTeamScores, value); }
        }

        /// <summary>
        /// Read by the timer callback after each refresh; once false, the timer stops at its next
        /// tick.
        /// </summary>
        bool keepRunningTimerFunctions = true;

        /// <summary>
        /// Taken from App.nflWeek on each Appearing and sent with every scoreboard and matchup
        /// request.
        /// </summary>
        int scoreboardWeek;

        public int ScoreboardWeek
        {
            get { return scoreboardWeek; }
            set { SetProperty(ref scoreboardWeek, value); }
        }

        /// <summary>
        /// Filled only in team scores mode, where each refresh replaces the whole list rather than
        /// appending to it.
        /// </summary>
        public ObservableRangeCollection<MatchupScoreSummaryForMobile> Matchups { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }

        public AsyncCommand CloseCommand { get; }
        public AsyncCommand ShowPreviousLeagueCommand { get; }
        public AsyncCommand ShowNextLeagueCommand { get; }
        public AsyncCommand ShowLeaguesModalCommand { get; }
        public AsyncCommand ShowRosterCommand { get; }
        public AsyncCommand ShowPlayersCommand { get; }
        public AsyncCommand ShowLeagueCommand { get; }
        public AsyncCommand ShowLessStatsCommand { get; }
        public AsyncCommand ShowMoreStatsCommand { get; }
        public AsyncCommand ShowTeamScoresCommand { get; }

        /// <summary>
        /// Wires each page action to its private handler.
        /// </summary>
        public WeeklyGameScoreboardViewModelNOTINUSE()
        {
            Title = "Scoreboard";

            Matchups = new ObservableRangeCollection<MatchupScoreSummaryForMobile>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            ShowPreviousLeagueCommand = new AsyncCommand(ShowPreviousLeague);
            ShowNextLeagueCommand = new AsyncCommand(ShowNextLeague);
            ShowLeaguesModalCommand = new AsyncCommand(ShowLeaguesModal);
            ShowRosterCommand = new AsyncCommand(ShowRoster);
            ShowPlayersCommand = new AsyncCommand(ShowPlayers);
            ShowLeagueCommand = new AsyncCommand(ShowLeague);
            ShowLessStatsCommand = new AsyncCommand(ShowLessStatsMode);
            ShowMoreStatsCommand = new AsyncCommand(ShowMoreStatsMode);
            ShowTeamScoresCommand = new AsyncCommand(ShowTeamScoresMode);
        }

        /// <summary>
        /// The steps run in order: connectivity first, because updateViewForSelectedLeague returns
        /// early when offline, then the team list, because the league lookup searches it.
        /// </summary>
        async Task Appearing()
        {
            try
            {
                IsBusy = true;

                // This writes the property, so change notification is raised for
                // NetworkConnectionFound and NetworkConnectionNotFound here.
                NetworkConnectionFound = Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet;
                Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                ScoreboardWeek = App.nflWeek;

                // UsersTeamsForNav must be filled before any league lookup, since every Find below
                // searches this list.
                UsersTeamsForNav = (await CALMEDORWebAPIService.GetUsersTeamsForNav(new SessVarsInputModel(App.sessionID))).ToList();

                // This is an async void method, so the call returns at its first await and the
                // lines after it run before the league details have arrived.
                updateViewForSelectedLeague();

                // The returned task is discarded, so Appearing does not wait for the mode switch
                // and its first data load.
                _ = ShowLessStatsMode();

                keepRunningTimerFunctions = true;

            }
            catch (Exception)
            {
                // On any failure the list keeps what it already held, or becomes empty, so later
                // Find calls have a list to search; the return still passes through finally.
                UsersTeamsForNav = UsersTeamsForNav ?? new List<TeamSummaryItemForMobile>();
                return;
            }
            finally
            {
                // The timer starts and the busy flag clears even when loading failed.
                setupTimerFunctions();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Resolves the league and team from App.ltuid and App.teamID, loads the league details,
        /// then continues into the team scoreboard load.
        /// </summary>
        private async void updateViewForSelectedLeague()
        {
            // When offline the App ids may already point at a new league while the view keeps
            // showing the old one.
            if (!networkConnectionFound)
                return;

            // Find returns the first entry whose LTUID matches, or null if none does.
            ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);

            ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));

            ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == App.teamID);

            updateViewForSelectedLeagueTeam();

        }

        /// <summary>
        /// Loads the team's scoreboard for ScoreboardWeek, picks the header layout from it, then
        /// loads the mode's data and shows the matching detail section.
        /// </summary>
        private async void updateViewForSelectedLeagueTeam()
        {
            IsBusy = true;

            // The league comes from App.leagueID here, while UpdateScoreboardData takes it from
            // ViewingLeagueDetails.
            ScoreboardVMInstance = await CALMEDORWebAPIService.GetScoreboardVM(new MatchupScoreboardInputModel( App.leagueID, ScoreboardWeek, ViewingLeagueTeamDetails.TeamID));

            ShowWeekSelector = false;
            ShowMatchupHeader = false;
            ShowTeamHeader = false;
            ShowStatsDetailLevelMenuSection = false;

            // Head-to-head gets the matchup header; otherwise the team header is shown.
            if (ScoreboardVMInstance.ViewingTeamInH2HMatchup)
            {
                ShowWeekSelector = true;
                ShowMatchupHeader = true;
                ShowStatsDetailLevelMenuSection = true;
            }
            else
            {
                ShowWeekSelector = true;
                ShowTeamHeader = true;
                ShowStatsDetailLevelMenuSection = true;
            }
            // The data is loaded before DisplayScoreboardDetails so the detail section turns on
            // with the new content in place.
            await UpdateScoreboardData();

            DisplayScoreboardDetails();

            IsBusy = false;
        }

        /// <summary>
        /// Steps to the previous team in the list, wrapping from the first to the last. With three
        /// teams, index 0 goes to 2 and index 2 goes to 1. Nothing changes if App.ltuid is not in
        /// the list.
        /// </summary>
        async Task ShowPreviousLeague()
        {
            TeamSummaryItemForMobile origLeague = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);

            if (origLeague != null)
            {
                int indexOfDestLTUID = 0;
                int indexOfOrigLTUID = UsersTeamsForNav.IndexOf(origLeague);

                if (indexOfOrigLTUID == 0)
                    indexOfDestLTUID = UsersTeamsForNav.Count - 1;
                else
                    indexOfDestLTUID = indexOfOrigLTUID - 1;

                // All three App ids are written before the reload, because
                // updateViewForSelectedLeague reads them.
                App.leagueID = UsersTeamsForNav[indexOfDestLTUID].LeagueID;
                App.teamID = UsersTeamsForNav[indexOfDestLTUID].UsersTeamID;
                App.ltuid = UsersTeamsForNav[indexOfDestLTUID].LTUID;

                updateViewForSelectedLeague();
            }
        }

        /// <summary>
        /// Steps to the next team, wrapping from the last to the first. With three teams, index 2
        /// goes to 0 and index 0 goes to 1.
        /// </summary>
        async Task ShowNextLeague()
        {
            TeamSummaryItemForMobile origLeague = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);

            if (origLeague != null)
            {
                int indexOfDestLTUID = 0;
                int indexOfOrigLTUID = UsersTeamsForNav.IndexOf(origLeague);

                if (indexOfOrigLTUID >= (UsersTeamsForNav.Count - 1))
                    indexOfDestLTUID = 0;
                else
                    indexOfDestLTUID = indexOfOrigLTUID + 1;

                App.leagueID = UsersTeamsForNav[indexOfDestLTUID].LeagueID;
                App.teamID = UsersTeamsForNav[indexOfDestLTUID].UsersTeamID;
                App.ltuid = UsersTeamsForNav[indexOfDestLTUID].LTUID;

                updateViewForSelectedLeague();
            }
        }

        /// <summary>
        /// Opens the team selector popup and waits on PopupClosedTask for the chosen LTUID.
        /// </summary>
        async Task ShowLeaguesModal()
        {
            TeamSelectorPopup modalPage = new TeamSelectorPopup();
            await PopupNavigation.Instance.PushAsync(modalPage);

            string selectedLTUID = await modalPage.PopupClosedTask;

            TeamSummaryItemForMobile destLeague = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);

            // If the returned LTUID matches no entry, the App ids and the view are left as they
            // were.
            if (destLeague != null)
            {
                App.leagueID = destLeague.LeagueID;
                App.teamID = destLeague.UsersTeamID;
                App.ltuid = destLeague.LTUID;

                updateViewForSelectedLeague();
            }
        }

        /// <summary>
        /// Shell route names are resolved relative to the current page.
        /// </summary>
        async Task ShowRoster()
        {
            var uri = "WeeklyGameSetLineupPage";
            await Shell.Current.GoToAsync(uri);
        }

        /// <summary>
        /// Goes to the same route as ShowLeague.
        /// </summary>
        async Task ShowPlayers()
        {
            var uri = "LeagueMenuPage";
            await Shell.Current.GoToAsync(uri);
        }

        async Task ShowLeague()
        {
            var uri = "LeagueMenuPage";
            await Shell.Current.GoToAsync(uri);
        }

        /// <summary>
        /// Activates less stats mode. The three mode methods differ only in which style, underline
        /// and flag they set; each shows the new section first and then fetches its data.
        /// </summary>
        async Task ShowLessStatsMode()
        {
            LessStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            MoreStatsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            TeamScoresButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

            LessStatsUnderlineVisible = true;
            MoreStatsUnderlineVisible = false;
            TeamScoresUnderlineVisible = false;

            ShowLessStats = true;
            ShowMoreStats = false;
            ShowTeamScores = false;

            // Reads ScoreboardVMInstance, so a scoreboard must already be loaded.
            DisplayScoreboardDetails();

            await UpdateScoreboardData();
        }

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

            DisplayScoreboardDetails();

            await UpdateScoreboardData();
        }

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

            DisplayScoreboardDetails();

            await UpdateScoreboardData();
        }

        async Task UpdateScoreboardData()
        {
            // The two stats modes load the single matchup for the viewed team. The team scores
            // mode loads every matchup for the week and replaces the whole Matchups list. The
            // league comes from the loaded details, not App.leagueID, so it stays paired with the
            // viewed team when a league switch made offline has not loaded yet.
            if (ShowLessStats || ShowMoreStats)
            {
                MatchupScoreboardVMInstance = await CALMEDORWebAPIService.GetMatchupScoreboardVM(new MatchupScoreboardInputModel(ViewingLeagueDetails.LeagueID, ScoreboardWeek, ViewingLeagueTeamDetails.TeamID));
            }
            else
            {
                IEnumerable<MatchupScoreSummaryForMobile> allMatchups = await CALMEDORWebAPIService.GetAllMatchupScores(new MatchupScoreboardInputModel(ViewingLeagueDetails.LeagueID, ScoreboardWeek));

                // ReplaceRange swaps the entire contents, so matchups from a previous league or
                // week do not linger.
                Matchups.ReplaceRange(allMatchups);
            }
        }

        /// <summary>
        /// Maps the layout and the mode to one detail flag. For example, a team not in a
        /// head-to-head matchup in team scores mode ends with only ShowTeamDetailsTeamScores true.
        /// </summary>
        private void DisplayScoreboardDetails()
        {
            ShowMatchupDetailsLessStats = false;
            ShowMatchupDetailsMoreStats = false;
            ShowMatchupDetailsTeamScores = false;
            ShowTeamDetailsLessStats = false;
            ShowTeamDetailsMoreStats = false;
            ShowTeamDetailsTeamScores = false;

            // Team scores is the fallback branch, taken whenever neither stats flag is set.
            if (ScoreboardVMInstance.ViewingTeamInH2HMatchup)
            {
                if (ShowLessStats)
                    ShowMatchupDetailsLessStats = true;
                else if (ShowMoreStats)
                    ShowMatchupDetailsMoreStats = true;
                else
                    ShowMatchupDetailsTeamScores = true;
            }
            else
            {
                if (ShowLessStats)
                    ShowTeamDetailsLessStats = true;
                else if (ShowMoreStats)
                    ShowTeamDetailsMoreStats = true;
                else
                    ShowTeamDetailsTeamScores = true;
            }
        }

        /// <summary>
        /// Device.StartTimer repeats the callback while it returns true. Each Appearing calls this,
        /// so each call starts its own timer.
        /// </summary>
        void setupTimerFunctions()
        {
            //Refresh scoreboard data every 10 seconds.
            Device.StartTimer(TimeSpan.FromSeconds(10), () =>
            {
                // The refresh task is not awaited, so the callback returns right away and the next
                // tick is scheduled regardless of whether this load has finished.
                UpdateScoreboardData();

                return keepRunningTimerFunctions;
            });
        }

        /// <summary>
        /// Navigates one level back in the Shell stack.
        /// </summary>
        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Clearing the flag stops every running refresh timer on its next tick; the handler
        /// removal pairs with the subscription made in Appearing.
        /// </summary>
        async Task Disappearing()
        {
            keepRunningTimerFunctions = false;
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Raised by Xamarin.Essentials while subscribed, between Appearing and Disappearing.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            // Any state other than Internet, including limited or unknown access, counts as no
            // connection. The property is written so that change notification is raised.
            if (e.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                NetworkConnectionFound = true;
            else
                NetworkConnectionFound = false;
        }
    }
}

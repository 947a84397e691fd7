/*
 * Drives the draft entry screen for the team currently selected in the static App fields. On
 * appearing it checks connectivity and loads the user's teams for navigation. It then fetches
 * draft-room and exit-league state from the web API and starts two polling timers that repeat
 * those fetches until the page disappears. The previous, next and picker commands rewrite
 * App.leagueID, App.teamID and App.ltuid and then refresh both states, so every later request
 * targets the newly chosen team. Exiting a league first asks the server whether exit is allowed,
 * asks the user to confirm only in that case, then calls the exit endpoint and returns to the
 * teams page on success.
 */
namespace CALMEDOR.ViewModels
{
    using CALMEDOR.Services;
    using CALMEDOR.Shared.Models;
    using CALMEDOR.Views;
    using MvvmHelpers;
    using MvvmHelpers.Commands;
    using Rg.Plugins.Popup.Pages;
    using Rg.Plugins.Popup.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class DraftEntryViewModel : ViewModelBase
    {

        /// <summary>
        /// Teams the user can switch between. It is loaded once per appearance, and the navigation
        /// commands call Find on it, so it needs to be non-null.
        /// </summary>
        private List<TeamSummaryItemForMobile> usersTeamsForNav;

        private DraftRoomEntryVM draftRoomEntryVMInstance;
        private AllowUsersToExitLeagueViewModel allowUsersToExitLeagueVMInstance;
        private TeamSummaryItemForMobile viewingTeam;


        private bool networkConnectionFound = true;

        /// <summary>
        /// Grid row heights bound by the view. The refresh methods set 46 when a button is shown
        /// and 4 when it is not; the open-teams label row uses 40 or 0.
        /// </summary>
        private int enterDraftRoomButtonRowHeight;
        private int exitLeagueButtonRowHeight;
        private int teamManagementButtonRowHeight;
        private int openTeamsLabelRowHeight;
        private bool showExitLeagueButton;
        private string openTeamsLabelHtml;

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                _ = SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound is computed from the same field, so its change has to
                // be announced here as well.
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        public bool NetworkConnectionNotFound => !networkConnectionFound;
        public DraftRoomEntryVM DraftRoomEntryVMInstance
        {
            get => draftRoomEntryVMInstance;
            set => SetProperty(ref draftRoomEntryVMInstance, value);
        }

        public AllowUsersToExitLeagueViewModel AllowUsersToExitLeagueVMInstance
        {
            get => allowUsersToExitLeagueVMInstance;
            set => SetProperty(ref allowUsersToExitLeagueVMInstance, value);
        }
        public List<TeamSummaryItemForMobile> UsersTeamsForNav
        {
            get => usersTeamsForNav;
            set => SetProperty(ref usersTeamsForNav, value);
        }
        public TeamSummaryItemForMobile ViewingTeam
        {
            get => viewingTeam;
            set => SetProperty(ref viewingTeam, value);
        }
        public int EnterDraftRoomButtonRowHeight
        {
            get => enterDraftRoomButtonRowHeight;
            set => SetProperty(ref enterDraftRoomButtonRowHeight, value);
        }
        public int ExitLeagueButtonRowHeight
        {
            get => exitLeagueButtonRowHeight;
            set => SetProperty(ref exitLeagueButtonRowHeight, value);
        }
        public int TeamManagementButtonRowHeight
        {
            get => teamManagementButtonRowHeight;
            set => SetProperty(ref teamManagementButtonRowHeight, value);
        }
        public int OpenTeamsLabelRowHeight
        {
            get => openTeamsLabelRowHeight;
            set => SetProperty(ref openTeamsLabelRowHeight, value);
        }
        public bool ShowExitLeagueButton
        {
            get => showExitLeagueButton;
            set => SetProperty(ref showExitLeagueButton, value);
        }
        public string OpenTeamsLabelHtml
        {
            get => openTeamsLabelHtml;
            set => SetProperty(ref openTeamsLabelHtml, value);
        }
        /// <summary>
        /// Owned teams shown in the list. refreshDraftState rebuilds it only when the owned teams
        /// differ from the previous fetch.
        /// </summary>
        public ObservableRangeCollection<DraftRoomDoorTeam> OwnedTeams { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand EnterDraftRoomCommand { get; }
        public AsyncCommand TeamManagementCommand { get; }
        public AsyncCommand ShowPreviousTeamCommand { get; }
        public AsyncCommand ShowNextTeamCommand { get; }
        public AsyncCommand ShowTeamsModalCommand { get; }
        public AsyncCommand ExitLeagueCommand { get; }
        /// <summary>
        /// Shared with the timer callbacks. Disappearing clears keepRunningTimerFunctions so each
        /// timer stops at its next tick, and timerFunctionsStopped records that they stopped so
        /// setupTimerFunctions may start a new pair.
        /// </summary>
        private bool keepRunningTimerFunctions = true;
        private bool timerFunctionsStopped = true;
        public DraftEntryViewModel()
        {
            // Set Title
            Title = "Draft Entry";

            OwnedTeams = new ObservableRangeCollection<DraftRoomDoorTeam>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            EnterDraftRoomCommand = new AsyncCommand(EnterDraftRoom);
            TeamManagementCommand = new AsyncCommand(TeamManagement);
            ShowPreviousTeamCommand = new AsyncCommand(ShowPreviousTeam);
            ShowNextTeamCommand = new AsyncCommand(ShowNextTeam);
            ShowTeamsModalCommand = new AsyncCommand(ShowTeamsModal);
            ExitLeagueCommand = new AsyncCommand(ExitLeague);
        }

        private async Task Appearing()
        {
            try
            {
                // Reads the current state before subscribing. Without internet the method returns
                // before any fetch or timer start, so the screen stays unfilled until a later
                // appearance.
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                if (!networkConnectionFound) return;

                // Re-arms the flag, so timers still alive after a recent disappearance keep
                // running instead of stopping at their next tick.
                keepRunningTimerFunctions = true;

                UsersTeamsForNav = (await CALMEDORWebAPIService.GetUsersTeamsForNav(new SessVarsInputModel(App.sessionID))).ToList();
                // Both calls are async void and not awaited, so they run alongside
                // setupTimerFunctions and report no errors back here.
                refreshDraftState();
                refreshExitLeagueState();

                setupTimerFunctions();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                // Gives the navigation commands an empty list when the fetch failed, so their Find
                // calls return null instead of throwing.
                if (UsersTeamsForNav == null) UsersTeamsForNav = new List<TeamSummaryItemForMobile>();
            }

        }
        private void setupTimerFunctions()
        {

            if (!networkConnectionFound) return;

            // Refresh draft state every 5 secs and exit league state every 60 secs
            try
            {
                // Timers are started only when none are running. If the page reappears before the
                // old timers tick after Disappearing, keepRunningTimerFunctions is true again and
                // those timers simply continue, so no second pair is created.
                if (timerFunctionsStopped == true)
                {
                    Device.StartTimer(TimeSpan.FromSeconds(5), () =>
                    {

                        if (keepRunningTimerFunctions)
                        {
                            refreshDraftState();
                        }
                        if (!keepRunningTimerFunctions) timerFunctionsStopped = true;
                        // Returning false tells Device.StartTimer to stop repeating this callback.
                        return keepRunningTimerFunctions;
                    });

                    Device.StartTimer(TimeSpan.FromSeconds(60), () =>
                    {

                        if (keepRunningTimerFunctions)
                        {
                            refreshExitLeagueState();
                        }
                        if (!keepRunningTimerFunctions) timerFunctionsStopped = true;
                        return keepRunningTimerFunctions;
                    });

                    // Set once both timers are scheduled; a timer sets it back to true when it
                    // stops.
                    timerFunctionsStopped = false;
                }
            }
            catch (Exception ex)
            {
            }
        }
        private async void refreshDraftState()
        {
            try
            {
                if (!networkConnectionFound) return;

                bool refreshListView = false;
                // Snapshot of the owned teams from the previous fetch; it is empty on the first
                // call because DraftRoomEntryVMInstance is still null.
                List<DraftRoomDoorTeam> ownedTeamsPreUpdate = new List<DraftRoomDoorTeam>();

                // Build teamsPreUpdate collection
                if (DraftRoomEntryVMInstance != null)
                {
                    foreach (var ownedTeam in DraftRoomEntryVMInstance.TeamsAndOwners.FindAll(t => t.TeamIsOwned == true))
                    {
                        ownedTeamsPreUpdate.Add(ownedTeam);
                    }
                }

                // Find returns null when App.ltuid is not among the user's teams.
                ViewingTeam = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid); // Used for integrated nav header display

                DraftRoomEntryVMInstance = await CALMEDORWebAPIService.GetDraftRoomDoorDetails(new DraftRoomInputModel(App.leagueID));

                // Update button display visibility
                EnterDraftRoomButtonRowHeight = DraftRoomEntryVMInstance.ShowEnterDraftRoomButton ? 46 : 4;
                // Both rows use 46 when the server asks for the button and 4 otherwise.
                TeamManagementButtonRowHeight = DraftRoomEntryVMInstance.ShowTeamManagementButton ? 46 : 4;

                // Update open teams area visibility
                var ownedTeams = DraftRoomEntryVMInstance.TeamsAndOwners.FindAll(t => t.TeamIsOwned == true);
                var openTeams = DraftRoomEntryVMInstance.TeamsAndOwners.FindAll(t => t.TeamIsOwned == false).Count();
                // The label row collapses to 0 when every team is owned. The label text is just
                // the open-team count, so 3 open teams gives "3".
                OpenTeamsLabelRowHeight = openTeams == 0 ? 0 : 40;
                OpenTeamsLabelHtml = openTeams.ToString();

                // A different count means teams were added or removed. On the first call the
                // snapshot is empty, so any owned team triggers a rebuild. With zero owned teams
                // nothing is triggered and OwnedTeams keeps its contents.
                if (ownedTeams.Count != ownedTeamsPreUpdate.Count)
                {
                    refreshListView = true;
                }

                // Run through each team to see if values have changed
                foreach (var team in ownedTeams)
                {
                    // Teams with no earlier match are new, so the list must be rebuilt.
                    var teamPreUpdate = ownedTeamsPreUpdate.Find(t => t.TeamID == team.TeamID);
                    if (teamPreUpdate == null) refreshListView = true;
                    if (teamPreUpdate != null)
                    {
                        // Only these four displayed fields are compared; a change to any other
                        // property alone does not rebuild the list.
                        if (team.TeamName != teamPreUpdate.TeamName) refreshListView = true;
                        if (team.TeamLogo != teamPreUpdate.TeamLogo) refreshListView = true;
                        if (team.OwnerDisplayName != teamPreUpdate.OwnerDisplayName) refreshListView = true;
                        if (team.ExperiencedUser != teamPreUpdate.ExperiencedUser) refreshListView = true;
                    }
                }

                if (refreshListView)
                {
                    // Replaces the whole list in one step with the freshly fetched objects.
                    OwnedTeams.ReplaceRange(ownedTeams);
                }

            }
            catch (Exception ex)
            {
            }

        }

        private async void refreshExitLeagueState()
        {
            try
            {
                if (!networkConnectionFound) return;

                var ExitLeagueVM = await CALMEDORWebAPIService.AllowUsersToExitLeague(new ExitLeagueInputModel(App.sessionID, App.ltuid));

                // Only the Yes status shows the button; every other status hides it and shrinks
                // its row to 4.
                ShowExitLeagueButton = ExitLeagueVM.ExitNowStatus == AllowUsersToExitLeagueViewModel.ExitLeagueStatus.Yes;
                ExitLeagueButtonRowHeight = ShowExitLeagueButton ? 46 : 4;
            }
            catch (Exception ex)
            {
            }
        }
        private async Task EnterDraftRoom()
        {
            if (!networkConnectionFound) return;

            var ltuid = App.ltuid;
            // The current team link ID is passed to the draft room route as a query parameter.
            await Shell.Current.GoToAsync($"DraftRoomPage?LTUID={ltuid}");
        }

        private async Task TeamManagement()
        {
            if (!networkConnectionFound) return;

            await Shell.Current.GoToAsync("SetLineupPage");
        }

        private async Task ShowPreviousTeam()
        {
            var curTeamInList = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);
            if (curTeamInList == null) return;

            var curTeamIndex = 0;
            // Steps back with wraparound. With three teams, index 0 goes to 2 and index 2 goes to
            // 1; with a single team the index stays 0.
            var curIndex = UsersTeamsForNav.IndexOf(curTeamInList);
            if (curIndex == 0)
            {
                curTeamIndex = UsersTeamsForNav.Count - 1;
            }
            else
            {
                curTeamIndex = curIndex - 1;
            }

            // Changing these static fields retargets every later API call, including those made by
            // the running timers, to the selected team.
            App.leagueID = UsersTeamsForNav[curTeamIndex].LeagueID;
            App.teamID = UsersTeamsForNav[curTeamIndex].UsersTeamID;
            App.ltuid = UsersTeamsForNav[curTeamIndex].LTUID;

            refreshDraftState();
            refreshExitLeagueState();
        }

        private async Task ShowNextTeam()
        {
            var curTeamInList = UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);
            if (curTeamInList == null) return;

            var curTeamIndex = 0;
            var curIndex = UsersTeamsForNav.IndexOf(curTeamInList);
            // Wraps forward. With three teams, index 2 goes back to 0; otherwise the index moves
            // up by one.
            if (curIndex >= (UsersTeamsForNav.Count - 1))
            {
                curTeamIndex = 0;
            }
            else
            {
                curTeamIndex = curIndex + 1;
            }

            App.leagueID = UsersTeamsForNav[curTeamIndex].LeagueID;
            App.teamID = UsersTeamsForNav[curTeamIndex].UsersTeamID;
            App.ltuid = UsersTeamsForNav[curTeamIndex].LTUID;

            refreshDraftState();
            refreshExitLeagueState();
        }
        private async Task ShowTeamsModal()
        {
            var modalPage = new TeamSelectorPopup();

            await PopupNavigation.Instance.PushAsync(modalPage, true);
            // Waits until the popup closes and takes the chosen ltuid from it; if that value
            // matches none of the user's teams, nothing changes.
            var selectedLTUID = await modalPage.PopupClosedTask;
            var selectedTeam = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);
            if (selectedTeam != null)
            {
                App.leagueID = selectedTeam.LeagueID;
                App.teamID = selectedTeam.UsersTeamID;
                App.ltuid = selectedTeam.LTUID;

                refreshDraftState();
                refreshExitLeagueState();
            }
        }

        private async Task ExitLeague()
        {
            if (!networkConnectionFound) return;

            string title = "Exit League";
            string msg = string.Empty;
            bool showExitConfirmation = false;
            bool userConfirmsExit = false;

            var ExitLeagueVM = await CALMEDORWebAPIService.AllowUsersToExitLeague(new ExitLeagueInputModel(App.sessionID, App.ltuid));
            // Only the Yes status leads to a confirmation. Every other status, including unknown
            // values that reach default, just informs the user, and the command ends after the
            // alert.
            switch (ExitLeagueVM.ExitNowStatus)
            {
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.Yes:
                    showExitConfirmation = true;
                    msg = "You can currently exit this league. League entry fees and credits will be refunded.";
                    break;

                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.NotEnteredInThisLeague:
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.LeagueNotFound:
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.LTUIDNotFoundForCurrentUser:
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.LeagueNotSetupForExitTime:
                    msg = "You can not currently exit this league. Please contact support [Status: " + ExitLeagueVM.ExitNowStatus.ToString() + "].";
                    showExitConfirmation = false;
                    break;

                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.CantExitSlowDraftWhenStarted:
                    msg = "You cannot exit a slow draft league once the league has been filled.";
                    showExitConfirmation = false;
                    break;

                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.IfLeagueNotFullCantExitIfSoonStart:
                    msg = "Exiting leagues which have 4 or fewer open teams & have less than 15 minutes until draft is prohibited.";
                    showExitConfirmation = false;
                    break;
                default:
                    msg = "You can not currently exit this league. Please contact support [Status: "+ ExitLeagueVM.ExitNowStatus.ToString() +"].";
                    showExitConfirmation = false;
                    break;
            }

            if (showExitConfirmation)
            {
                // DisplayAlert returns true when the Exit button is pressed.
                userConfirmsExit = await Application.Current.MainPage.DisplayAlert(title, msg, "Exit", "Cancel");
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert(title, msg, "Cancel");
            }

            // Handle user leaving league
            if (userConfirmsExit)
            {
                var showExitLeagueAlert = false;
                var exitLeagueVM = await CALMEDORWebAPIService.ExitLeague(new ExitLeagueInputModel(App.sessionID, App.ltuid));
                // Success needs both the exit status and the result code to equal 1; in every
                // other case the server's ExitActionMessage is shown.
                if (exitLeagueVM.ExitNowStatus == 1)
                {
                    if (exitLeagueVM.ExitLeagueResultCode == 1)
                    {
                        // The double slash makes this an absolute Shell route, so the navigation
                        // stack is replaced by the teams page.
                        var pushModalUrl = $"//{nameof(MyTeamsPage)}";
                        await Shell.Current.GoToAsync($"{pushModalUrl}");
                    }
                    else
                    {
                        showExitLeagueAlert = true;
                    }
                }
                else
                {
                    showExitLeagueAlert = true;
                }

                if (showExitLeagueAlert)
                {
                    await Application.Current.MainPage.DisplayAlert("Exit Unsuccessful", exitLeagueVM.ExitActionMessage, "OK");
                }
            }
        }


        private async Task Disappearing()
        {
            // Both timers stop at their next tick rather than being cancelled at once.
            keepRunningTimerFunctions = false;
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Updates the field read by the guards in this class, so the guarded commands and both
        /// refresh methods skip their work while offline.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                // Connection to internet is available
                networkConnectionFound = true;
            }
            else
            {
                // Connection to internet is not available
                networkConnectionFound = false;
            }
        }
    }
}

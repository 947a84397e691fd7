/*
 * Runs a draft-entry screen for the league picked in SiteSettings. It shows that league's open
 * team count and owned teams, and whether the user may leave the league. Appearing loads the
 * user's team list, refreshes both states and starts two System.Threading timers kept on
 * SiteSettings: one refreshes draft state every 5 seconds, the other exit eligibility every 60
 * seconds. Disappearing clears the run flag and disposes both timers. Team-switching commands
 * rewrite SiteSettings.LeagueID, TeamID and LTUID before refreshing, and every web-service call
 * reads the selection from that shared static state.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class DraftEntryPageViewModel : BaseViewModel
    {
        /// <summary>
        /// All league, team and exit data comes through this service, which is injected once and
        /// shared by the commands and the timer callbacks.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;
        [ObservableProperty]
        private List<TeamSummaryItemForMobile> usersTeamsForNav = null!;
        [ObservableProperty]
        private DraftRoomEntryVM draftRoomEntryVMInstance = null!;
        [ObservableProperty]
        private AllowUsersToExitLeagueViewModel allowUsersToExitLeagueVMInstance = null!;
        [ObservableProperty]
        private TeamSummaryItemForMobile viewingTeam = null!;
        [ObservableProperty]
        private bool showOpenTeamsSection = false;
        [ObservableProperty]
        private bool showExitLeagueButton = false;
        /// <summary>
        /// Timer callbacks read this flag on each tick and refresh only while it is true, so
        /// clearing it stops updates before the timers are disposed.
        /// </summary>
        private bool keepRunningTimerFunctions = true;
        /// <summary>
        /// Starts true so the first Appearing creates the timers, and setupTimerFunctions sets it
        /// false afterwards so a later Appearing does not create a second pair.
        /// </summary>
        private bool timerFunctionsStopped = true;
        [ObservableProperty]
        private string openTeamsLabelHtml = string.Empty;
        [ObservableProperty]
        private ObservableRangeCollection<DraftRoomDoorTeam> ownedTeams = [];
        public DraftEntryPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Appearing()
        {
            try
            {
                // Set before the timers start so their first ticks, which fire at once, actually
                // refresh.
                this.keepRunningTimerFunctions = true;
                try {
                // If loading fails the list becomes empty, so the previous, next and popup
                // commands find no current team and change nothing rather than throwing.
                this.UsersTeamsForNav = (await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID))).ToList();                
                } catch (Exception) { this.UsersTeamsForNav = []; }
                // Both refreshes are fire-and-forget; the timers started next also tick at due
                // time zero, so each refresh can run again almost at once.
                this.refreshDraftState();
                this.refreshExitLeagueState();
                this.setupTimerFunctions();
            }
            catch (Exception) { }
        }

        [RelayCommand]
        async Task Disappearing()
        {
            try
            {
                // Clearing the flag first makes any callback already queued skip its refresh, and
                // marking the timers stopped lets the next Appearing build new ones.
                this.keepRunningTimerFunctions = false;
                this.timerFunctionsStopped = true;
                if(SiteSettings._refreshDraftEntryStateTimer is not null){
                    SiteSettings._refreshDraftEntryStateTimer.Dispose();
                }
                if(SiteSettings._refreshExitLeagueStateTimer is not null){
                    SiteSettings._refreshExitLeagueStateTimer.Dispose();
                }                
            }
            catch (Exception) { }                
        }

        [RelayCommand]
        async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        [RelayCommand]
        async Task EnterDraftRoom()
        {
            var route = $"draftroompage?LTUID={SiteSettings.LTUID}";
            await Shell.Current.GoToAsync(route);
        }

        [RelayCommand]
        async Task TeamManagement()
        {
            var route = $"setlineuppage";
            await Shell.Current.GoToAsync(route);
        }

        [RelayCommand]
        async Task ShowPreviousTeam()
        {
            // The current team is located by LTUID; if it is not in the list, nothing is changed.
            var thisTeam = this.UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            if(thisTeam is not null){
                int index = 0;
                index = this.UsersTeamsForNav.IndexOf(thisTeam);
                // Moving back from the first team wraps to the last: with three teams, index 0
                // becomes 2.
                if(index == 0) { index = this.UsersTeamsForNav.Count - 1; }
                else { index--; }
                // All three identifiers are set before refreshing because refreshDraftState reads
                // LeagueID and LTUID from SiteSettings.
                SiteSettings.LeagueID = this.UsersTeamsForNav[index].LeagueID;
                SiteSettings.TeamID = this.UsersTeamsForNav[index].UsersTeamID;
                SiteSettings.LTUID = this.UsersTeamsForNav[index].LTUID;
                this.refreshDraftState();
                this.refreshExitLeagueState();
            }
        }

        [RelayCommand]
        async Task ShowNextTeam()
        {
            var thisTeam = this.UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            if(thisTeam is not null){
                int index = 0;
                index = this.UsersTeamsForNav.IndexOf(thisTeam);
                // Moving forward from the last team wraps to the first: with three teams, index 2
                // becomes 0.
                if(index >= this.UsersTeamsForNav.Count() - 1) { index = 0; }
                else { index++; }
                SiteSettings.LeagueID = this.UsersTeamsForNav[index].LeagueID;
                SiteSettings.TeamID = this.UsersTeamsForNav[index].UsersTeamID;
                SiteSettings.LTUID = this.UsersTeamsForNav[index].LTUID;
                this.refreshDraftState();
                this.refreshExitLeagueState();
            }
        }

        [RelayCommand]
        async Task ShowTeamsModal()
        {
            // Show popup
            TeamSelectorPopupViewModel viewModel = new(calmedorWebService);
            TeamSelectorPopup modalPage = new(viewModel);
            await MopupService.Instance.PushAsync(modalPage);
            // Waits until the popup closes and returns an LTUID; a value not found in
            // UsersTeamsForNav leaves the selection as it was.
            string selectedLTUID = await modalPage.PopupClosedTask;
            var selectedTeam = this.UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);
            if(selectedTeam is not null)
            {
                SiteSettings.LeagueID = selectedTeam.LeagueID;
                SiteSettings.TeamID = selectedTeam.UsersTeamID;
                SiteSettings.LTUID = selectedTeam.LTUID;
                this.refreshDraftState();
                this.refreshExitLeagueState();
            }
        }

        [RelayCommand]
        async Task ExitLeague()
        {
            string title = @"Exit League";
            string message = string.Empty;
            bool availableToExitNow = false;
            bool userConfirmsExit = false;

            // Eligibility is fetched again here instead of trusting ShowExitLeagueButton, which
            // can be up to a minute old.
            var allowUsersToExitLeagueVM = await calmedorWebService.AllowUsersToExitLeague(new ExitLeagueInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
            // Only CanExit allows the confirm dialog; every other status, including unlisted ones,
            // sets a refusal message and leaves availableToExitNow false.
            switch (allowUsersToExitLeagueVM.ExitNowStatus)
            {
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.CanExit:
                    availableToExitNow = true;
                    message = "You can currently exit this league. League entry fees and credits will be refunded.";
                    break;
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.ExitNotAllowedForLeagueType:
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.ExitNotAllowedForDynastyLeaguesBeyondFirstSeason:
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.ExitNotAllowedIfNotPrimaryTeamOwner:
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.ExitNotAllowedOnceDraftStartTimeHasPassed:
                    message = $"You can not currently exit this league. Please contact support [Status: {allowUsersToExitLeagueVM.ExitNowStatus}].";
                    availableToExitNow = false;
                    break;
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.ExitNotAllowedForFilledLeague:
                    message = "You cannot exit a slow draft league once the league has been filled.";
                    availableToExitNow = false;
                    break;
                case AllowUsersToExitLeagueViewModel.ExitLeagueStatus.ExitNotAllowedForLeaguesWithLessThan15minsBeforeDraftAndFourOrLessUnownedTeams:
                    message = "Exiting leagues which have 4 or fewer open teams & have less than 15 minutes until draft is prohibited.";
                    availableToExitNow = false;
                    break;
                default:
                    message = $"You can not currently exit this league. Please contact support [Status: {allowUsersToExitLeagueVM.ExitNowStatus}].";
                    availableToExitNow = false;
                    break;                    
            }

            if(availableToExitNow){
                // The two-button alert returns true only when the user taps Exit.
                userConfirmsExit = await Application.Current.Windows[0].Page.DisplayAlert(title, message, "Exit", "Cancel");
            }
            else {
                // A single-button alert cannot confirm, so userConfirmsExit stays false and no
                // exit request is sent.
                await Application.Current.Windows[0].Page.DisplayAlert(title, message, "Cancel");
            }

            if(userConfirmsExit){
                bool showAlert = false;
                var exitLeagueVM = await calmedorWebService.ExitLeague(new ExitLeagueInputModel(SiteSettings.SessionID, SiteSettings.LTUID));                
                // The exit counts as successful only when both ExitNowStatus and
                // ExitLeagueResultCode are 1. Success navigates to the absolute MyTeamsPage route;
                // any other pair shows the server's ExitActionMessage.
                if(exitLeagueVM.ExitNowStatus == 1)
                {
                    if(exitLeagueVM.ExitLeagueResultCode == 1){
                        await Shell.Current.GoToAsync("//MyTeamsPage");
                    }
                    else {
                        showAlert = true;
                    }
                }
                else {
                    showAlert = true;
                }

                if(showAlert){
                    title = "Exit Unsuccessful";
                    message = exitLeagueVM.ExitActionMessage;

                    await Application.Current.Windows[0].Page.DisplayAlert(title, message, "OK");
                }
            }
        }

        /// <summary>
        /// Declared async void with no await, so it runs synchronously and callers cannot observe
        /// its failures, which the catch swallows.
        /// </summary>
        private async void setupTimerFunctions()
        {
            try {            
                if(this.timerFunctionsStopped)
                {
                    // Due time zero with a 5 second period. Callbacks run on thread-pool threads,
                    // which is why the refresh methods post their property updates through
                    // MainThread.
                    SiteSettings._refreshDraftEntryStateTimer = new System.Threading.Timer((s) => {           
                        if(this.keepRunningTimerFunctions) { this.refreshDraftState(); }
                        // When the flag is cleared the callback only marks the timers stopped; the
                        // timer itself keeps ticking until it is disposed.
                        if(!this.keepRunningTimerFunctions) { this.timerFunctionsStopped = true; }
                    }, null, TimeSpan.Zero, TimeSpan.FromSeconds(5));

                    SiteSettings._refreshExitLeagueStateTimer = new System.Threading.Timer((s) => {           
                        if(this.keepRunningTimerFunctions) { this.refreshExitLeagueState(); }
                        if(!this.keepRunningTimerFunctions) { this.timerFunctionsStopped = true; }
                    }, null, TimeSpan.Zero, TimeSpan.FromSeconds(60));

                    // Marking the timers running here keeps repeated Appearing calls from creating
                    // duplicate timers.
                    this.timerFunctionsStopped = false;                    
                }
            }
            catch(Exception) { }            
        }

        /// <summary>
        /// Unlike setupTimerFunctions, this skips the timerFunctionsStopped check and always
        /// assigns new timers to the SiteSettings fields, replacing the references held there.
        /// </summary>
        public async void restartTimerFunctions()
        {
            try {            
                SiteSettings._refreshDraftEntryStateTimer = new System.Threading.Timer((s) => {           
                    if(this.keepRunningTimerFunctions) { this.refreshDraftState(); }
                    if(!this.keepRunningTimerFunctions) { this.timerFunctionsStopped = true; }
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(5));

                SiteSettings._refreshExitLeagueStateTimer = new System.Threading.Timer((s) => {           
                    if(this.keepRunningTimerFunctions) { this.refreshExitLeagueState(); }
                    if(!this.keepRunningTimerFunctions) { this.timerFunctionsStopped = true; }
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(60));

                this.timerFunctionsStopped = false;
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Declared async void, so callers and timer ticks do not wait for it, and any failure,
        /// including a failed fetch, is swallowed and leaves the current display unchanged.
        /// </summary>
        private async void refreshDraftState()
        {
            try {
                bool refreshListView = false;
                // Snapshots the owned teams from the previous fetch so the new result can be
                // compared against it.
                List<DraftRoomDoorTeam> ownedTeamsPreUpdate = [];
                if(this.DraftRoomEntryVMInstance is not null){
                    foreach(var t in this.DraftRoomEntryVMInstance.TeamsAndOwners.FindAll(t => t.TeamIsOwned)){
                        ownedTeamsPreUpdate.Add(t);
                    }
                }
                
                // Becomes null when SiteSettings.LTUID is not in the navigation list, for example
                // after that list failed to load.
                this.ViewingTeam = this.UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
                // Draft-room details are looked up by league, so they reflect whichever team the
                // navigation commands selected last.
                this.DraftRoomEntryVMInstance = await calmedorWebService.GetDraftRoomDoorDetails(new DraftRoomInputModel(SiteSettings.LeagueID));
                
                var ownedTeamsInfo = this.DraftRoomEntryVMInstance.TeamsAndOwners.FindAll(t => t.TeamIsOwned);
                var unownedTeamsCount = this.DraftRoomEntryVMInstance.TeamsAndOwners.FindAll(t => t.TeamIsOwned == false).Count();
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The label holds only the count of unowned teams, for example "3", and the
                    // section is hidden when that count is 0.
                    this.OpenTeamsLabelHtml = unownedTeamsCount.ToString();
                    this.ShowOpenTeamsSection = unownedTeamsCount > 0;
                });

                // The owned list is rebuilt only on a change: a different count, a team ID missing
                // from the snapshot, or a changed name, logo, owner name or experience flag. For
                // example, two owned teams before and after with one renamed sets refreshListView
                // to true. Otherwise the bound list is left alone on each 5-second tick.
                if(ownedTeamsInfo.Count != ownedTeamsPreUpdate.Count) { refreshListView = true; }
                else {
                    foreach(var team in ownedTeamsInfo)
                    {
                        var lastTeamInfo = ownedTeamsPreUpdate.Find(t => t.TeamID == team.TeamID);
                        if(lastTeamInfo is not null){
                            if(team.TeamName != lastTeamInfo.TeamName){ refreshListView = true; }
                            if(team.TeamLogo != lastTeamInfo.TeamLogo){ refreshListView = true; }
                            if(team.OwnerDisplayName != lastTeamInfo.OwnerDisplayName){ refreshListView = true; }
                            if(team.ExperiencedUser != lastTeamInfo.ExperiencedUser){ refreshListView = true; }
                        }
                        else { refreshListView = true; }
                    }
                }

                if(refreshListView){
                    MainThread.BeginInvokeOnMainThread(() => {
                        // ReplaceRange swaps the whole collection in one operation on the UI
                        // thread.
                        this.OwnedTeams.ReplaceRange(ownedTeamsInfo);
                    });
                }
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Runs every 60 seconds and on team switches. The exit button is shown only for CanExit,
        /// and a failed call leaves the button as it was.
        /// </summary>
        private async void refreshExitLeagueState()
        {
            try {
                AllowUsersToExitLeagueViewModel? allowUsersToExitLeagueVM = await calmedorWebService.AllowUsersToExitLeague(new ExitLeagueInputModel(SiteSettings.SessionID, SiteSettings.LTUID));            
                var AllowUsersToExitLeagueVMInstance = allowUsersToExitLeagueVM;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    this.ShowExitLeagueButton = AllowUsersToExitLeagueVMInstance.ExitNowStatus == AllowUsersToExitLeagueViewModel.ExitLeagueStatus.CanExit;
                });
            }
            catch(Exception) { }
        }        
    }
}

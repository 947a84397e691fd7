/*
 * Runs the admin-mode draft room screen: menu commands, data loads for each panel, and page
 * lifecycle and polling handlers. The menu commands show one of six grids, mark its icon and label
 * active, and set PlayerViewMode. Several of them then fetch that panel's data through
 * calmedorWebService into fresh observable collections. AppearingAsync loads DraftRoomVM and its
 * supporting data in a fixed order, then calls startTimerFunctions. refreshDraftState and
 * configureForLoadupDraftState pass the current draft state on to updateRunningDraft or
 * setupUIForCompletedDraft. Those compare the UI* snapshot fields with DraftStateInfo so that only
 * changed parts are refreshed, while flags such as UpdatingDraftOrder stop overlapping fetches.
 */
using Mopups.Services;
using Plugin.Firebase.CloudMessaging;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Application = Microsoft.Maui.Controls.Application;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Page = Microsoft.Maui.Controls.Page;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomAdminModePageViewModel : BaseViewModel
    {

        #region menu_bar_commands

        /// <summary>
        /// Opens the player card only while the player is still in DraftQueueCollection. Navigation
        /// errors are swallowed, so a failed route leaves the user on the draft room.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForQueuedPlayer(QueuedPlayerForMobile player)
        {
            try
            {
                if (player == null)
                {
                    return;
                }
                // Matching on PlayerID rather than by reference means an item taken from an older
                // copy of the queue still counts, as long as that player is still queued.
                if (DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID) == null) // Player has been removed from request queue while user browsed players
                {
                    return;
                }
                var navigationPage = "playercardpage";
                // With LeagueID 7 and PlayerID 42 the route is
                // "playercardpage?SourcePageID=1&LeagueID=7&PlayerID=42". All three player card
                // commands here pass the same SourcePageID.
                var queryString = $"{navigationPage}?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(queryString);
            }
            catch (Exception) { return; }
        }


        /// <summary>
        /// Besides switching tabs, this reloads whichever picks sub-panel PicksPanelMode selects,
        /// so the Picks tab shows current data each time it opens.
        /// </summary>
        [RelayCommand]
        private void ShowPicks()
        {
            // All six visibility flags are written, so whatever grid was showing before, the busy
            // grid included, ends up hidden.
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = true;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_active.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            // updateRunningDraft reads PlayerViewMode: only while it is DraftPicks does a pick
            // change reload the roster or history panel.
            PlayerViewMode = (int)PlayerViewModeEnum.DraftPicks;
            // ShowTeamRosters sets mode 1 and ShowDraftHistory sets mode 2. Any value other than
            // 1, including an initial value never set by either, falls through to draft history.
            if (PicksPanelMode == 1)
            {
                updateUIForTeamRoster();
            }
            else
            {
                updateUIForDraftHistory();
            }
        }

        /// <summary>
        /// Switches the picks sub-panel to rosters and records PicksPanelMode 1, so later ShowPicks
        /// calls and pick-change refreshes reopen rosters. It reloads the roster for the current
        /// RosterViewTeam.
        /// </summary>
        [RelayCommand]
        private void ShowTeamRosters()
        {
            RostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            DraftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
            RostersUnderlineVisible = true;
            DraftHistoryUnderlineVisible = false;
            ShowRostersPanel = true;
            ShowDraftHistoryPanel = false;
            PicksPanelMode = 1;
            updateUIForTeamRoster();
        }

        /// <summary>
        /// Counterpart of ShowTeamRosters: selects the history sub-panel, records PicksPanelMode 2
        /// and reloads the draft history list.
        /// </summary>
        [RelayCommand]
        private void ShowDraftHistory()
        {
            RostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
            DraftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            RostersUnderlineVisible = false;
            DraftHistoryUnderlineVisible = true;
            ShowRostersPanel = false;
            ShowDraftHistoryPanel = true;
            PicksPanelMode = 2;
            updateUIForDraftHistory();
        }


        public Team RosterViewTeam
        {
            get
            {
                return rosterViewteam;
            }
            set
            {
                // The change test is by reference and is taken before SetProperty overwrites the
                // field. Assigning the same Team object again fetches nothing, and assigning null
                // updates the property without a fetch.
                var teamSelectionChanged = !ReferenceEquals(value, rosterViewteam);
                SetProperty(ref rosterViewteam, value, nameof(RosterViewTeam));
                if (teamSelectionChanged && value != null)
                {
                    updateUIForTeamRoster();
                }
            }
        }



        /// <summary>
        /// async void, so callers cannot await it or see its errors. The two collections are
        /// replaced one after the other, each after its own request. If the second request fails,
        /// the new roster stays next to the old position summary.
        /// </summary>
        private async void updateUIForTeamRoster()
        {
            try
            {
                if (RosterViewTeam == null)
                {
                    return;
                }

                // TeamRosterCollection
                IEnumerable<DraftRoomMobileVM_DraftedPlayer> teamRosterPlayers;
                teamRosterPlayers = await calmedorWebService.GetTeamRosterForDraftRoom(new DraftRoomInputModel(DraftRoomVM.LeagueID, RosterViewTeam.TeamID));
                // A new collection is assigned instead of editing the old one, so bindings update
                // through the property change rather than through item events.
                TeamRosterCollection = new ObservableCollection<DraftRoomMobileVM_DraftedPlayer>(teamRosterPlayers);


                // TeamRosterPositionSummaryCollection
                IEnumerable<RosterPositionDrafted> teamSummaryData;
                teamSummaryData = await calmedorWebService.GetTeamRosterSummary(new DraftRoomInputModel(DraftRoomVM.LeagueID, RosterViewTeam.TeamID));
                TeamRosterPositionSummaryCollection = new ObservableCollection<RosterPositionDrafted>(teamSummaryData);
            }
            catch (Exception) { return; }
        }

        /// <summary>
        /// Same pattern as the roster load. Any failure leaves DraftHistoryCollection as it was.
        /// </summary>
        private async void updateUIForDraftHistory()
        {
            try
            {
                // DraftHistoryCollection
                IEnumerable<DraftPickForMobile> draftHistoryData;
                draftHistoryData = await calmedorWebService.GetDraftHistoryForDraftRoom(new DraftRoomInputModel(DraftRoomVM.LeagueID));
                DraftHistoryCollection = new ObservableCollection<DraftPickForMobile>(draftHistoryData);
            }
            catch (Exception) { return; }
        }

        /// <summary>
        /// Unlike the update methods, exceptions here are not caught and reach the caller. In
        /// AppearingAsync they abort the first load.
        /// </summary>
        private async Task getLeagueTeams()
        {
            var drInputModel = new DraftRoomInputModel(DraftRoomVM.LeagueID);
            IEnumerable<Team> teams;
            teams = await calmedorWebService.GetLeagueTeams(drInputModel);
            LeagueTeamsCollection.Clear();
            LeagueTeamsCollection = new ObservableRangeCollection<Team>(teams);
            // Assigning through the RosterViewTeam setter starts the roster load for the user's
            // own team. If no team has SiteSettings.TeamID, Find returns null and nothing is
            // fetched.
            RosterViewTeam = LeagueTeamsCollection.ToList().Find(t => t.TeamID == SiteSettings.TeamID);
        }


        /// <summary>
        /// Same navigation as the queued-player card, but with no check against the queue, because
        /// a drafted player cannot leave it.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForDraftedPlayer(DraftRoomMobileVM_DraftedPlayer player)
        {
            try
            {
                if (player == null)
                {
                    return;
                }
                var navigationPage = "playercardpage";
                var queryString = $"{navigationPage}?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(queryString);
            }
            catch (Exception) { return; }
        }

        /// <summary>
        /// Takes a pick from the draft history list. Only a null pick is rejected before
        /// navigating.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForDraftPick(DraftPickForMobile player)
        {
            try
            {
                if (player == null)
                {
                    return;
                }
                var navigationPage = "playercardpage";
                var queryString = $"{navigationPage}?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(queryString);
            }
            catch (Exception) { return; }
        }

        /// <summary>
        /// Unlike ShowPicks and ShowChat, this only switches the visible grid and menu state; it
        /// fetches nothing.
        /// </summary>
        [RelayCommand]
        private void ShowBoard()
        {
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = true;
            ChatGridIsVisible = false;

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_active.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            PlayerViewMode = (int)PlayerViewModeEnum.DraftBoard;
        }

        /// <summary>
        /// Navigating and NavigatingCompleted only toggle DraftBoardIsBusy. The flag stays true if
        /// the completed command is never raised.
        /// </summary>
        [RelayCommand]
        private async Task Navigating()
        {
            DraftBoardIsBusy = true;
        }

        [RelayCommand]
        private async Task NavigatingCompleted()
        {
            DraftBoardIsBusy = false;
        }

        /// <summary>
        /// refreshChatMessages is async void and is not awaited, so the chat grid appears at once
        /// and the messages fill in when the request returns.
        /// </summary>
        [RelayCommand]
        private void ShowChat()
        {
            refreshChatMessages();

            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = true;

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_active.png");

            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];

            PlayerViewMode = (int)PlayerViewModeEnum.DraftChat;
        }

        /// <summary>
        /// Messages with type 4 or 5 are dropped before the collection is built. For messages typed
        /// 1, 4, 2, 5, 5 and 1, three are left. Any failure keeps the previous list.
        /// </summary>
        private async void refreshChatMessages()
        {
            try
            {
                var chatMessages = new DraftRoomChatMessagesInputModel(DraftRoomVM.LeagueID);
                IEnumerable<DraftRoomMobileVM_ChatMessage> messages;
                messages = await calmedorWebService.GetDraftRoomChatMessages(chatMessages);

                // Filter out virtual messages
                messages = messages.ToList().FindAll(m => m.MessageTypeID != 4 && m.MessageTypeID != 5);
                ChatMessagesCollection = new ObservableCollection<DraftRoomMobileVM_ChatMessage>(messages);
            }
            catch (Exception) { return; }
        }

        /// <summary>
        /// Skips the send when ChatMessage is null or empty. The insert is awaited before the text
        /// box is cleared, so if it throws, the typed text stays and the exception leaves the
        /// command.
        /// </summary>
        [RelayCommand]
        private async Task InsertChatMessage()
        {
            if (!string.IsNullOrEmpty(ChatMessage))
            {
                var message = new DraftRoomChatMessagesInputModel();
                message.LeagueID = DraftRoomVM.LeagueID;
                message.TeamID = SiteSettings.TeamID;
                message.SiteUserID = SiteSettings.SiteUserID;
                message.Message = ChatMessage;
                await calmedorWebService.InsertDraftRoomChatMessage(message);
                ChatMessage = string.Empty;
                refreshChatMessages();
            }

            // Sent even when nothing was typed, so the keyboard is hidden on every tap. It goes to
            // any recipient registered for string messages on the default messenger.
            WeakReferenceMessenger.Default.Send<string>("HideKeyboardForChat");

        }

        #endregion



        #region events

        [RelayCommand]
        private async Task AppearingAsync()
        {
            try
            {
                // Both preferences default to true when they have never been stored.
                EnableSoundEffects = preferences.Get<bool>("EnableDraftRoomSoundEffects", defaultValue: true);
                EnableVibrations = preferences.Get<bool>("EnableDraftRoomVibrations", defaultValue: true);

                // Make sure update methods start (needed if the user leaves and returns to this screen - use of app_is_in_background alone does not work)
                keepRunningTimerFunctions = true;
                timerFunctionsStopped = true;

                // On later appearances only the timer restart is needed, because DraftRoomVM and
                // the panels are already loaded. Returning here still runs the finally block
                // below, which sets IsBusy false and calls startTimerFunctions again.
                if (!firstLoad)
                {
                    startTimerFunctions();      // IF user returns from browsing draft board or player card, timer functions are stopped, restart them
                    return;
                }
                // Cleared before any await. A later Appearing takes the restart-only path above,
                // unless this load threw before the room was populated: then it loads again.
                firstLoad = false;

                // The style lookup is posted to the main thread, and the check skips it when
                // Application.Current is null.
                if (Application.Current != null)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOffClockGrid"];
                    });
                }

                ShowBusyPanel();
                IsBusy = true;

                // Get draft room model view model, set it up
                DraftRoomVM = await calmedorWebService.GetDraftRoomAdminModeViewModel(new DraftRoomInputModel(LeagueID));
                DraftRoomVM.SetDraftStateInfo();
                // For LeagueID 7 the board URL is WebSiteUrl followed by
                // "DraftBoardMobile.aspx?mode=a&leagueID=7".
                DraftBoardSourceUrl = SiteSettings.WebSiteUrl + "DraftBoardMobile.aspx?mode=a&leagueID=" + LeagueID.ToString();
                // This input carries TeamID 0 for the queue and draft order requests below,
                // whereas the polling code passes SiteSettings.TeamID.
                var drInputModel = new DraftRoomInputModel(DraftRoomVM.LeagueID, 0);

                // Gather Data
                await getLeagueTeams();
                await getAutoDraftState();
                configureForLoadupDraftState();
                await getUpcomingDraftPickRosterRequirementsViewModel();
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(drInputModel);
                updateUIForTeamDraftQueue();
                getFilteredPlayerPool();
                // UpdatingDraftOrder is shared with the polling methods. If a draft order fetch is
                // already running, this load skips its own instead of overlapping it.
                if (UpdatingDraftOrder == false)
                {
                    UpdatingDraftOrder = true;
                    try
                    {
                        var draftOrderVM = await calmedorWebService.GetDraftOrderVMForDraftRoom(drInputModel);
                        updateDraftOrderData(draftOrderVM);       // Updates DraftRoomVM object with  DraftOrder & DraftOrderSummary IEnumerables
                    }
                    finally
                    {
                        UpdatingDraftOrder = false;
                    }
                }
                // Set only after every awaited step above has succeeded. The catch block uses it
                // to decide whether the next Appearing must load again.
                draftRoomVMPopulated = true;

                updatePickInformationForUser();

                // Stop showing pagewide busy indicator, start more specific busy indicators
                IsBusy = false;                 // Stop main busy indicator
                ShowAvailablePlayersPanel();    // Switch to show player pool 
            }
            catch (Exception)
            {
                // A failure before population restores firstLoad, so the next Appearing retries
                // the full load. A failure after population keeps the restart-only path.
                if (!draftRoomVMPopulated)
                {
                    firstLoad = true;
                }
                return;
            }
            finally
            {
                // Stop busy indicator.
                IsBusy = false;
                // Start timer functions
                startTimerFunctions();    // Start refreshing clock on a regular basis
            }
        }

        /// <summary>
        /// Clears keepRunningTimerFunctions and then waits for timerFunctionsStopped. It checks
        /// every 20 ms for at most 500 checks, about 10 seconds, and returns either way. The
        /// sleeping runs in Task.Run so the UI thread is not blocked.
        /// </summary>
        [RelayCommand]
        private async Task DisappearingAsync()
        {
            int i = 0;
            keepRunningTimerFunctions = false;

            await Task.Run(() =>
            {
                while (!timerFunctionsStopped && i < 500)
                {
                    i++;
                    Thread.Sleep(20);
                }
            });
        }


        /// <summary>
        /// The "//" prefix makes this an absolute Shell route, replacing the navigation stack
        /// instead of pushing onto it.
        /// </summary>
        [RelayCommand]
        private async Task Close()
        {
            await Shell.Current.GoToAsync("//UserMoreMenuPage");
        }

        /// <summary>
        /// Returns at once while a previous call is still running or while the app is in the
        /// background. The flag is set before the first await and cleared in finally, so
        /// overlapping calls are dropped, not queued.
        /// </summary>
        private async void refreshDraftState()
        {
            if (DraftStateUpdating)
            {
                return;
            }

            if (SiteSettings.appIsInBackground == true)
            {
                return;
            }

			DraftStateUpdating = true;
            try
            {
                // Get latest draft state
                var newDraftState = await calmedorWebService.GetDraftState(new DraftRoomInputModel(DraftRoomVM.LeagueID));
                // DraftStateInfo is replaced as a whole. From the first successful poll on,
                // InLoadupPhase is false, so start sounds and on-clock checks in
                // updateRunningDraft apply.
                DraftRoomVM.DraftStateInfo = newDraftState;
                InLoadupPhase = false;
                switch (DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    case (int)DraftState.NotStarted:
                        // Only update the following if draft order has been set more recently than last update - not on each check
                        if (UILastDraftOrderUpdateCounter != DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter)
                        {
                            updatePickInformationForUser();
                            UILastDraftOrderUpdateCounter = DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter;
                        }
                        updateDraftCountdownClock();
                        break;

                    // Running, AdminPaused and Paused all go to updateRunningDraft, which tells
                    // them apart itself. Unknown states change nothing beyond the DraftStateInfo
                    // already stored.
                    case (int)DraftState.Running:
                        updateRunningDraft();
                        break;

                    case (int)DraftState.AdminPaused:
                        updateRunningDraft();
                        break;

                    case (int)DraftState.Paused:
                        updateRunningDraft();
                        break;

                    case (int)DraftState.Finished:
                        setupUIForCompletedDraft();
                        break;

                    default:
                        break;

                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                DraftStateUpdating = false;
            }
        }

        /// <summary>
        /// When the server reports the draft order as set, this fetches it unless another fetch
        /// holds UpdatingDraftOrder. DraftOrderHasBeenSet becomes true even if the fetch was
        /// skipped, and nothing here sets it back to false.
        /// </summary>
        private async void checkIfDraftOrderSet()
        {
            try
            {
                var draftOrderSetFromDB = await calmedorWebService.GetDraftOrderSetState(new DraftRoomInputModel(DraftRoomVM.LeagueID));
                if (draftOrderSetFromDB)
                {
                    if (UpdatingDraftOrder == false)
                    {
                        UpdatingDraftOrder = true;
                        try
                        {
                            var draftOrderVM = await calmedorWebService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
                            updateDraftOrderData(draftOrderVM);       // Updates DraftRoomVM object with  DraftOrder & DraftOrderSummary IEnumerables
                        }
                        finally
                        {
                            UpdatingDraftOrder = false;
                        }
                    }
                    DraftOrderHasBeenSet = true;
                    updatePickInformationForUser();     
                }
            }
            catch (Exception) { return; }
        }

        /// <summary>
        /// Same dispatch as refreshDraftState, but run once during the first load with
        /// InLoadupPhase raised. A not-started draft gets the waiting header here instead of the
        /// counter check.
        /// </summary>
        private void configureForLoadupDraftState()
        {
            InLoadupPhase = true;
            switch (DraftRoomVM.DraftStateInfo.DraftCurrentState)
            {
                case (int)DraftState.NotStarted:
                    updateDraftCountdownClock();
                    setupUIForDraftWaitingToStart();
                    break;

                case (int)DraftState.Running:
                    updateRunningDraft();
                    break;

                case (int)DraftState.AdminPaused:
                    updateRunningDraft();
                    break;

                case (int)DraftState.Paused:
                    updateRunningDraft();
                    break;

                case (int)DraftState.Finished:
                    setupUIForCompletedDraft();
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// The three header fields are set first, then updatePickInformationForUser runs with them
        /// in place.
        /// </summary>
        private void setupUIForDraftWaitingToStart()
        {
            PickStatusInfo = "AWAITING DRAFT";
            PickClockInfo = string.Empty;
            PickTeamInfo = string.Empty;
            updatePickInformationForUser();
        }

        /// <summary>
        /// Compares DraftStateInfo with the UI* snapshots and refreshes only what changed: paused
        /// popup and start sound, draft order, free-agent flags, pick-dependent panels, draft
        /// button and header. The in-progress flag makes calls that arrive during the awaits return
        /// at once.
        /// </summary>
        private async void updateRunningDraft()
        {
            // Guard
            if (updateRunningDraftMethodInProgress)
            {
                return;
            }

            try
            {
                updateRunningDraftMethodInProgress = true;

                updatePickClock();

                // Check for DraftState change event
                if (UIDraftState != DraftRoomVM.DraftStateInfo.DraftCurrentState)               // State has changed - either paused or starting / resuming
                {
                    // Check to see if Paused modal popup should be shown
                    if (showingPausedModal == false)
                    {
                        if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Paused || DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.AdminPaused)
                        { 
                            // The popup is awaited until it closes, and
                            // updateRunningDraftMethodInProgress stays true all that time, so
                            // other calls return early. showingPausedModal blocks a second popup
                            // in the meantime.
                            showingPausedModal = true;
                            var pausedViewModel = new ViewModels.DraftPausedPopupViewModel();
                            var modalPage = new Pages.DraftPausedPopup(DraftRoomVM.DraftStateInfo.DraftCurrentState, pausedViewModel);
                            await MopupService.Instance.PushAsync(modalPage);
                            await modalPage.PopupClosedTask;
                            showingPausedModal = false;
                        }
                    }

                    // Play sound effects for draft start
                    if (!InLoadupPhase && UIDraftState == (int)DraftState.NotStarted && DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Running)
                    {
                        PlaySoundAndVibrate(SoundEffect.DraftStarted);
                    }

                    // Update header
                    updatePickInformationForUser();
                }

                // Code below here only runs when there has been some change since last update, all changes above here still run
                // i.e. a paused modal dialogue still shows, or an on-clock timer continues to update

                // Check if there has been a change in DraftOrder - changes trigger update to Full Pick Order (Not Picks view 
                if (UILastDraftOrderUpdateCounter != DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter)
                {
                    if (UpdatingDraftOrder == false)
                    {
                        UpdatingDraftOrder = true;
                        try
                        {
                            var draftOrderVM = await calmedorWebService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
                            updateDraftOrderData(draftOrderVM);       // Updates DraftRoomVM object with  DraftOrder & DraftOrderSummary IEnumerables
                            UILastDraftOrderUpdateCounter = DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter;
                        }
                        finally
                        {
                            UpdatingDraftOrder = false;
                        }
                    }
                }

                // Check UILastDraftRoomEventID - changes trigger update to Pool Of Available Players
                if (UILastDraftRoomEventID != DraftRoomVM.DraftStateInfo.LastDraftRoomEventID)
                {
                    if (UpdatingRecentEvents == false)
                    {
                        UpdatingRecentEvents = true;
                        try
                        {
                            IEnumerable<DraftRoomMobileVM_DraftRoomEvent> draftRoomEvents;
                            draftRoomEvents = await calmedorWebService.GetRecentDraftRoomEvents(new DraftRoomInputModel(DraftRoomVM.LeagueID, UILastDraftRoomEventID, false));
                            if (draftRoomEvents.Count() > 0)
                            {
                                applyDraftRoomEvents(draftRoomEvents);
                                getFilteredPlayerPool();
                            }
                        }
                        finally
                        {
                            UpdatingRecentEvents = false;
                        }
                    }
                }

                // Check user on clock and select toolbar
                bool change_user_on_clock = (InLoadupPhase ? false : DraftRoomVM.DraftStateInfo.NextOnClockTeamID == SiteSettings.TeamID); 

                // Check for change in round.pick - round pick change = pick done
                if ((UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound || (UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick)))
                {
                    // Update eligibility information b/c a pick has been done (only necessary for user on clock, but harmless for other users)
                    await getAutoDraftState();

                    // Check if draft order has changed - changes update
                    if (UpdatingDraftOrder == false)
                    {
                        UpdatingDraftOrder = true;
                        try
                        {
                            var newDraftOrderVM = await calmedorWebService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
                            updateDraftOrderData(newDraftOrderVM);       // Updates DraftRoomVM object with  DraftOrder & DraftOrderSummary IEnumerables
                        }
                        finally
                        {
                            UpdatingDraftOrder = false;
                        }
                    }

                    // Check if requests queue has changed - changes trigger update to Pool Of Players
                    switch (PlayerViewMode)
                    {
                        case (int)PlayerViewModeEnum.RequestQueue:
                            teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                            updateUIForTeamDraftQueue();
                            break;
                        case (int)PlayerViewModeEnum.DraftPicks:
                            if (PicksPanelMode == 1)
                            {
                                if (RosterViewTeam != null)
                                {
                                    updateUIForTeamRoster();
                                }
                            }
                            else
                            {
                                updateUIForDraftHistory();
                            }
                            break;
                        default:
			                break;
                    }
                    showLastPlayerDraftedInfo();
                    
                    // Update Roster Requirements and Team Queue if team has gone off clock (to AwaitingDraft)
                    if (PreviousTeamOnClock == (int)TeamIDEnum.None)
                    {
                        await getUpcomingDraftPickRosterRequirementsViewModel();
                        teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                        updateUIForTeamDraftQueue();
                    }
                    PreviousTeamOnClock = DraftRoomVM.DraftStateInfo.OnClockTeamID;
                }

                // Update CommandToolbar if state change caused DraftButton to change
                if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Running)            // Draft started / resumed
                {
                    if (ShowDraftButton == false)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            ShowDraftButton = true;
                        });
                           
                    }
                }
                else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Paused)       // Draft Paused
                {
                    if (ShowDraftButton == false)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            ShowDraftButton = true;
                        });
                              
                    }
                }
                else                                                                                       // Scenario where DraftState goes to NotComplete or Complete
                {
                    if (ShowDraftButton == true)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            ShowDraftButton = false;
                        });

                    }
                }

                // Update last up-to-date state flags
                UIDraftState = DraftRoomVM.DraftStateInfo.DraftCurrentState;
                UIDraftRound = DraftRoomVM.DraftStateInfo.DraftRound;
                UIDraftRoundPick = DraftRoomVM.DraftStateInfo.DraftRoundPick;

                // Set Header Info
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    PickStatusInfo = "ON THE CLOCK:";
                    PickClockInfo = "PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString();
                    PickTeamInfo = DraftRoomVM.DraftStateInfo.OnClockTeamName;
                });

                soundPlaying = false;

            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                updateRunningDraftMethodInProgress = false;
            }
        }

        /// <summary>
        /// Needs a non-empty list, which updateRunningDraft checks before calling. Each event marks
        /// the first ranked player whose PlayerID equals PlayerID1. Events are applied in order, so
        /// an added event followed by a dropped event for the same player leaves FreeAgent true.
        /// Other event types only end the search.
        /// </summary>
        private void applyDraftRoomEvents(IEnumerable<DraftRoomMobileVM_DraftRoomEvent> draftRoomEvents)
        {
            foreach (var draftRoomEvent in draftRoomEvents)
            {
                foreach (var player in DraftRoomVM.DraftRankedPlayers)
                {
                    if (player.PlayerID.Equals(draftRoomEvent.PlayerID1))
                    {
                        if (draftRoomEvent.EventTypeID == (int)DraftRoomEventTypeEnum.FreeAgentAdded)
                        {
                            player.FreeAgent = false;
                        }
                        else if (draftRoomEvent.EventTypeID == (int)DraftRoomEventTypeEnum.FreeAgentDropped)
                        {
                            player.FreeAgent = true;
                        }
                        break;
                    }
                }
            }

            // Store LastEventID
            var draftRoomEventsCount = draftRoomEvents.Count() - 1;
            var lastEvent = draftRoomEvents.ElementAt(draftRoomEventsCount);
            UILastDraftRoomEventID = lastEvent.DraftRoomEventID;

            // Manage UpdatingRecentEvents Flag
            UpdatingRecentEvents = false;
        }

        /// <summary>
        /// Does nothing until a player has been drafted. Otherwise it shows the last pick in
        /// PicksAwayMessage and starts a one-shot 4-second dispatcher timer. When the timer fires,
        /// it calls updatePickInformationForUser. Each call creates its own timer.
        /// </summary>
        private void showLastPlayerDraftedInfo()
        {
            // Nothing to show if no player has been drafted yet
            if (DraftRoomVM.DraftStateInfo.LastDraftedLastName.Trim() == string.Empty)
            {
                return;
            }
            // Show last pick info
            MainThread.BeginInvokeOnMainThread(() =>
            {
                PicksAwayMessage = DraftRoomVM.DraftStateInfo.LastDraftedFantasyTeamName + " pick is in " + DraftRoomVM.DraftStateInfo.LastDraftedPlyerFullDetails;
                IDispatcherTimer timer = Application.Current.Dispatcher.CreateTimer();
                timer.Interval = TimeSpan.FromSeconds(4);
                timer.IsRepeating = false;
                timer.Tick += (s, e) => { updatePickInformationForUser(); };
                timer.Start();
            });
        }

        /// <summary>
        /// Clears the clock and pick message on every call. A draft order fetch and the snapshot
        /// update run only when round, pick or state differs from the snapshots.
        /// </summary>
        private async void setupUIForCompletedDraft()
        {
            PickClock = string.Empty;
            PicksAwayMessage = string.Empty;

            // Update where necessary
            if ((UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound) || (UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick) || (UIDraftState != DraftRoomVM.DraftStateInfo.DraftCurrentState))
            {
                // Changes trigger update to Draft Order Events
                if (UpdatingDraftOrder == false)
                {
                    UpdatingDraftOrder = true;
                    try
                    {
                        var draftOrderVM = await calmedorWebService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
                        updateDraftOrderData(draftOrderVM);       // Updates DraftRoomVM object with  DraftOrder & DraftOrderSummary IEnumerables
                    }
                    catch (Exception)
                    {
                        // Returning here skips the snapshot update and the final header below, so
                        // the next call sees the same change and tries again. The finally block
                        // still frees UpdatingDraftOrder.
                        return;
                    }
                    finally
                    {
                        UpdatingDraftOrder = false;
                    }
                }

                // Update Command Toolbar
                if (ShowDraftButton == true)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        ShowDraftButton = false;
                    });
                }

                // Update last UI change DraftRoomVM properties
                UIDraftRound = DraftRoomVM.DraftStateInfo.DraftRound;
                UIDraftRoundPick = DraftRoomVM.DraftStateInfo.DraftRoundPick;
                UIDraftState = DraftRoomVM.DraftStateInfo.DraftCurrentState;

            }

            // Written on every call, so the completed header appears even when nothing else
            // changed.
            PickStatusInfo = "DRAFT COMPLETE";
            PickClockInfo = string.Empty;
            PickTeamInfo = string.Empty;
        }

        #endregion
    }
}

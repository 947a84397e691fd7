/*
 * Runs the draft room page: its tab menu, navigation to player cards, chat, and a polling loop
 * that keeps the screen in step with the draft state on the web service. AppearingAsync loads the
 * draft room model, teams, auto-draft state, queue, player pool and draft order once. It then
 * starts a background loop that calls refreshDraftState every second while
 * keepRunningTimerFunctions is true. refreshDraftState branches on the server's DraftCurrentState,
 * and updateRunningDraft compares server counters with UI-side copies so it refetches only what
 * changed. Boolean flags such as DraftStateUpdating, updateRunningDraftMethodInProgress,
 * UpdatingDraftOrder and UpdatingRecentEvents keep overlapping passes from running the same work
 * twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using Plugin.Firebase.CloudMessaging;
using System.Diagnostics;
using CALMEDOR.Communications;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomPageViewModel : BaseViewModel
    {
        #region Relay Commands

        /// <summary>
        /// Opens the player card only for a player still present in DraftQueueCollection, matched
        /// by PlayerID. A null argument, or a player no longer in the queue, does nothing, and
        /// navigation errors are swallowed.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForQueuedPlayer(QueuedPlayerForMobile player)
        {
            try
            {
                if (player == null) return;
                // Matching by PlayerID rather than by reference means a refreshed queue item for
                // the same player still counts.
                QueuedPlayerForMobile queued_player = DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID);
                if (queued_player == null) return;
                string route = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(route);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Shows only the picks grid and marks the picks tab as active through its icon and label
        /// style. It then loads either the team roster or the draft history, depending on the last
        /// sub-panel chosen.
        /// </summary>
        [RelayCommand]
        private void ShowPicks()
        {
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

            // updateRunningDraft reads PlayerViewMode when the pick changes: 3 reloads roster or
            // history, and any mode above 2 is switched to the players panel when the user goes on
            // the clock.
            PlayerViewMode = 3;
            // PicksPanelMode is 1 after ShowTeamRosters and 2 after ShowDraftHistory; any value
            // other than 1 falls through to history.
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
        /// Switches the picks area to the roster sub-panel and stores mode 1, so that later
        /// ShowPicks calls and pick changes reload the roster rather than the history.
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
        /// Mirror of ShowTeamRosters: stores mode 2 so ShowPicks and pick changes reload the
        /// league's draft history.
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

        /// <summary>
        /// Setting a different non-null team reloads that team's roster and position summary.
        /// Setting the same team again, or null, only updates the field.
        /// </summary>
        public Team RosterViewTeam
        {
            get
            {
                return rosterViewteam;
            }
            set
            {
                // The comparison has to happen before SetProperty, because afterwards the field
                // already equals value and the reload would never run.
                bool setUpUiForTeamRosterMethodToBeCalled = (value != rosterViewteam);
                SetProperty(ref rosterViewteam, value);
                if (setUpUiForTeamRosterMethodToBeCalled && value != null)
                {
                    updateUIForTeamRoster();
                }
            }
        }

        private async void updateUIForTeamRoster()
        {
            // Called from setters and commands as async void; exceptions here, including a null
            // RosterViewTeam, are caught and dropped.
            try
            {
                // Both requests key on DraftRoomVM.LeagueID and RosterViewTeam.TeamID, so the
                // draft room model must already be loaded. If the second request fails, the roster
                // list is new but the summary keeps its previous contents.
                IEnumerable<DraftRoomMobileVM_DraftedPlayer> drafted_players = await calmedorWebService.GetTeamRosterForDraftRoom(new DraftRoomInputModel(DraftRoomVM.LeagueID, RosterViewTeam.TeamID));
                // A new collection is assigned instead of editing the old one, so bindings pick up
                // the whole list at once through the property change.
                TeamRosterCollection = new ObservableCollection<DraftRoomMobileVM_DraftedPlayer>(drafted_players);

                IEnumerable<RosterPositionDrafted> roster_summary = await calmedorWebService.GetTeamRosterSummary(new DraftRoomInputModel(DraftRoomVM.LeagueID, RosterViewTeam.TeamID));
                TeamRosterPositionSummaryCollection = new ObservableCollection<RosterPositionDrafted>(roster_summary);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Fetches the full pick history for the league and replaces DraftHistoryCollection. It
        /// runs as async void without awaiting by callers, so the collection changes whenever the
        /// reply arrives.
        /// </summary>
        private async void updateUIForDraftHistory()
        {
            IEnumerable<DraftPickForMobile> draft_picks = await calmedorWebService.GetDraftHistoryForDraftRoom(new DraftRoomInputModel(DraftRoomVM.LeagueID));
            DraftHistoryCollection = new ObservableCollection<DraftPickForMobile>(draft_picks);
        }

        /// <summary>
        /// Loads the league's teams and then selects the user's own team as RosterViewTeam, whose
        /// setter starts the roster load.
        /// </summary>
        private async Task getLeagueTeams()
        {
            DraftRoomInputModel getTeamsParams = new DraftRoomInputModel(DraftRoomVM.LeagueID);
            IEnumerable<Team> teams = await calmedorWebService.GetLeagueTeams(getTeamsParams);
            LeagueTeamsCollection.Clear();
            LeagueTeamsCollection = new ObservableRangeCollection<Team>(teams);
            // Find returns null when no team has SiteSettings.TeamID; the setter skips the roster
            // fetch in that case.
            RosterViewTeam = LeagueTeamsCollection.ToList().Find(t => t.TeamID == SiteSettings.TeamID);
        }

        /// <summary>
        /// Same route as for queued players, but there is no queue membership check; only a null
        /// item is ignored.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForDraftedPlayer(DraftRoomMobileVM_DraftedPlayer player)
        {
            try
            {
                if (player == null) return;
                string route = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(route);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Opens the card for the player taken with a draft history pick; a null item is ignored
        /// and navigation errors are swallowed.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForDraftPick(DraftPickForMobile player)
        {
            try
            {
                if (player == null) return;
                string route = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(route);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Shows only the board grid and marks the board tab as active. Unlike picks and chat, no
        /// data is fetched here, and PlayerViewMode becomes 4.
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

            PlayerViewMode = 4;
        }

        /// <summary>
        /// Navigating and NavigatingCompleted bracket a navigation with DraftBoardIsBusy. Both
        /// complete synchronously despite the Task signature.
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
        /// Starts the chat fetch without awaiting it, so the grid switches immediately and
        /// ChatMessagesCollection is replaced when the reply lands.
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

            // Mode 5 is above 2, so a pick change that puts the user on the clock moves them from
            // chat to the players panel.
            PlayerViewMode = 5;
        }

        /// <summary>
        /// Reloads every chat message for the league and replaces the collection. On failure the
        /// previous messages stay on screen.
        /// </summary>
        private async Task refreshChatMessages()
        {
            try
            {
                DraftRoomChatMessagesInputModel param = new DraftRoomChatMessagesInputModel(DraftRoomVM.LeagueID);
                IEnumerable<DraftRoomMobileVM_ChatMessage> latestdraftRoomChatMessages = await calmedorWebService.GetDraftRoomChatMessages(param);
                // When the setting is off, message types 4 and 5 are removed before binding. For
                // example, types [1, 4, 2, 5] leave [1, 2].
                if (!ShowEnterExitMessages)
                {
                    latestdraftRoomChatMessages = latestdraftRoomChatMessages.ToList().FindAll(m => m.MessageTypeID != 4 && m.MessageTypeID != 5);
                }
                ChatMessagesCollection = new ObservableCollection<DraftRoomMobileVM_ChatMessage>(latestdraftRoomChatMessages);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Posts only non-empty text, tagged with league, team and site user, then clears the entry
        /// and starts a chat reload without awaiting it. If the insert throws, the text stays in
        /// the box and the messenger send below is not reached.
        /// </summary>
        [RelayCommand]
        private async Task InsertChatMessage()
        {
            if (!string.IsNullOrEmpty(ChatMessage))
            {
                DraftRoomChatMessagesInputModel p = new DraftRoomChatMessagesInputModel();
                p.LeagueID = DraftRoomVM.LeagueID;
                p.TeamID = SiteSettings.TeamID;
                p.SiteUserID = SiteSettings.SiteUserID;
                p.Message = ChatMessage;
                await calmedorWebService.InsertDraftRoomChatMessage(p);
                ChatMessage = string.Empty;
                refreshChatMessages();
            }
            // Sent after any normal return, including when nothing was typed, for a page-side
            // recipient of the "HideKeyboardForChat" string message.
            WeakReferenceMessenger.Default.Send("HideKeyboardForChat");
        }

        [RelayCommand]
        private async Task AppearingAsync()
        {
            try
            {
                // Both preferences default to true when they have never been saved.
                EnableSoundEffects = preferences.Get<bool>("EnableDraftRoomSoundEffects", true);
                EnableVibrations = preferences.Get<bool>("EnableDraftRoomVibrations", true);

                //For some reason the view is sometimes being called multiple times. Below flags are used to ensure we don't
                //process the initial display unnecessarily.
                keepRunningTimerFunctions = true;
                // timerFunctionsStopped is reset here and cleared by the polling loop once it is
                // actually running.
                timerFunctionsStopped = true;
                // On repeat appearances only the loop is restarted. The return still passes
                // through the finally block, so setupTimerFunctions and StartTimersAsync also run
                // there.
                if (!firstLoad) 
                {
                    setupTimerFunctions();
                    return;
                }
                firstLoad = false;

                //Reset the user onclock style
                if (Application.Current != null)
                {
                    // The style change is posted to the main thread because it affects bound UI.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOffClockGrid"];
                    });
                }

                // The busy panel stays up until ShowAvailablePlayersPanel at the end of a
                // successful load. On an exception only IsBusy is cleared.
                ShowBusyPanel();
                IsBusy = true;

                //A bunch of basic information about the draft such as is it started, what is the current pick, etc.
                DraftRoomVM = await calmedorWebService.GetDraftRoomViewModel(new DraftRoomInputModel(LTUID));
                
                // LTUID is appended as the ltuid query value of the board page under the site's
                // base URL.
                DraftBoardSourceUrl = SiteSettings.WebSiteUrl + "DraftBoardMobile.aspx?ltuid=" + LTUID;
                // Uses the user's own team; this input is reused below for the queue and draft
                // order requests.
                DraftRoomInputModel drInputModel = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                
                // The order matters. Teams and auto-draft state need DraftRoomVM.
                // configureForLoadupDraftState reads the initial DraftStateInfo and sets
                // InLoadupPhase, which suppresses on-clock and draft-start handling until the
                // first poll clears it.
                await getLeagueTeams();
                
                await getAutoDraftState();
                configureForLoadupDraftState();
                await getUpcomingDraftPickRosterRequirementsViewModel();
                // The queue is fetched into teamDraftQueue first, and updateUIForTeamDraftQueue
                // builds the displayed queue from it.
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(drInputModel);
                updateUIForTeamDraftQueue();
                getFilteredPlayerPool();

                //Populate the list of draft order entries.
                if (!UpdatingDraftOrder)
                {
                    UpdatingDraftOrder = true;
                    try
                    {
                        DraftOrderVMForDraftRoom draftOrderVMForDraftRoom = await calmedorWebService.GetDraftOrderVMForDraftRoom(drInputModel);
                        updateDraftOrderData(draftOrderVMForDraftRoom);
                    }
                    finally
                    {
                        // Released in finally so a failed fetch does not block later draft order
                        // updates.
                        UpdatingDraftOrder = false;
                    }
                }

                // Only reached when every earlier load step succeeded; an exception leaves it
                // unchanged.
                draftRoomVMPopulated = true;
                updatePickInformationForUser();

                IsBusy = false;
                ShowAvailablePlayersPanel();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Runs whether the load succeeded, failed or returned early, so polling always
                // starts after an appearance.
                IsBusy = false;
                setupTimerFunctions();
                StartTimersAsync();
            }
        }

        [RelayCommand]
        private async Task DisappearingAsync()
        {
            // Awaits CancelTimersAsync when the page disappears.
            await CancelTimersAsync();
        }

        /// <summary>
        /// Starts a fire-and-forget loop on the thread pool that polls refreshDraftState once a
        /// second until keepRunningTimerFunctions becomes false. The flag is checked once before
        /// the loop begins. Each call starts its own loop, so two calls give two loops polling side
        /// by side.
        /// </summary>
        private async void setupTimerFunctions()
        {
            //Wait for the draft state to start this thread such that we display an "awaiting draft..." message to the draft
            //room user. Checks the draft state every second
            _ = Task.Run(async () =>
            {
                //To shutdown a task we specify that it stops running this way using a flag.
                if (!keepRunningTimerFunctions)
                {
                    return;
                }
                
                // timerFunctionsStopped is false only while a loop body is active, and it goes
                // back to true after the flag ends the loop.
                timerFunctionsStopped = false;
                while (keepRunningTimerFunctions)
                {
                    try
                    {
                        // Not awaited, so a slow request can still be running on the next tick.
                        // DraftStateUpdating makes that overlapping call return at once.
                        refreshDraftState();
                    }
                    catch (Exception ex) { }
                    // The flag is re-read only after this delay, so a loop stops up to about a
                    // second after keepRunningTimerFunctions is cleared.
                    await Task.Delay(1000);
                }
                timerFunctionsStopped = true;
            });
        }

        /// <summary>
        /// Re-enables polling. It does nothing else until the first AppearingAsync pass has cleared
        /// firstLoad; after that it calls RestartTimersAsync and starts another loop.
        /// </summary>
        public async void restartTimerFunctions()
        {
            //For some reason the the view is being called multiple times. Below flags are used to ensure we don't
            //process the initial display unnecessarily.
            keepRunningTimerFunctions = true;
            if (firstLoad) { return; }
            RestartTimersAsync();
            setupTimerFunctions();
        }

        [RelayCommand]
        private async Task Close()
        {
            // Dynasty leagues pop one page back; other leagues jump to the MyTeamsPage route as an
            // absolute route. Both need DraftRoomVM to be loaded.
            if (DraftRoomVM.DynastyLeague)
            {
                await Shell.Current.GoToAsync("..");
            }
            else
            {
                await Shell.Current.GoToAsync($"//{nameof(MyTeamsPage)}");
            }
        }
        #endregion

        #region Privates Methods

        /// <summary>
        /// One poll: fetch the draft state, store it on DraftRoomVM, then branch on
        /// DraftCurrentState. 0 waits for the start, 1, 2 and 4 run the live draft, 3 shows
        /// completion, and any other value does nothing.
        /// </summary>
        private async Task refreshDraftState()
        {
            // Only one poll runs at a time; the flag is released in finally even when the request
            // throws.
            if (DraftStateUpdating) { return; }
            // No requests are made while the app is in the background.
            if (SiteSettings.appIsInBackground) { return; }
            DraftStateUpdating = true;
            
            try
            {
                DraftRoomMobileVM_DraftState draftStateManager = await calmedorWebService.GetDraftState(new DraftRoomInputModel(DraftRoomVM.LeagueID));
                
                DraftRoomVM.DraftStateInfo = draftStateManager;
                // Clearing this on the first successful poll ends the load phase, so
                // updateRunningDraft can now treat the user as on the clock and play the start
                // sound.
                InLoadupPhase = false;
                
                switch (DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    case 0:
                        // Pick information is refreshed only when the server's draft order counter
                        // moves. For example, UI counter 6 and server counter 7 refresh it and
                        // store 7, and the next tick with 7 skips it.
                        if (UILastDraftOrderUpdateCounter != DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter)
                        {
                            updatePickInformationForUser();
                            UILastDraftOrderUpdateCounter = DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter;
                        }
                        // The countdown clock updates on every tick while the draft has not
                        // started.
                        updateDraftCountdownClock();
                        break;
                    case 1:
                        updateRunningDraft();
                        break;
                    case 2:
                        updateRunningDraft();
                        break;
                    case 4:
                        updateRunningDraft();
                        break;
                    case 3:
                        setupUIForCompletedDraft();
                        break;
                }
            }
            catch (Exception ex) 
            { 
            }
            finally
            {
                DraftStateUpdating = false;
            }
        }

        /// <summary>
        /// Asks the service whether the draft order is set; if it is, reloads the order unless
        /// another path holds UpdatingDraftOrder, then records DraftOrderHasBeenSet and refreshes
        /// pick information. The order request uses SiteSettings.LeagueID instead of
        /// DraftRoomVM.LeagueID.
        /// </summary>
        private async Task checkIfDraftOrderSet()
        {
            if (await calmedorWebService.GetDraftOrderSetState(new DraftRoomInputModel(DraftRoomVM.LeagueID)))
            {
                if (!UpdatingDraftOrder)
                {
                    UpdatingDraftOrder = true;
                    try
                    {
                        DraftOrderVMForDraftRoom draftOrderVMForDraftRoom = await calmedorWebService.GetDraftOrderVMForDraftRoom(
                            new DraftRoomInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
                        updateDraftOrderData(draftOrderVMForDraftRoom);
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

        /// <summary>
        /// Applies the same state mapping as refreshDraftState to the initial model, but with
        /// InLoadupPhase set, so no on-clock or start handling fires yet. State 0 also shows the
        /// awaiting text.
        /// </summary>
        private void configureForLoadupDraftState()
        {
            InLoadupPhase = true;
            switch (DraftRoomVM.DraftStateInfo.DraftCurrentState)
            {
                case 0:
                    {
                        updateDraftCountdownClock();
                        setupUIForDraftWaitingToStart();
                        break;
                    }
                case 1:
                case 2:
                case 4: updateRunningDraft(); break;
                case 3: setupUIForCompletedDraft(); break;
                default: break;
            }
        }

        private void setupUIForDraftWaitingToStart()
        {
            // The clock and team lines are cleared so only the status text shows before the start.
            PickStatusInfo = "AWAITING DRAFT";
            PickClockInfo = string.Empty;
            PickTeamInfo = string.Empty;
            updatePickInformationForUser();
        }

        /// <summary>
        /// Updates the live draft in fixed steps: pick clock, state-change handling, draft order,
        /// new events, pick change, draft button, then the stored UI copies and the header text. A
        /// reentrancy flag drops any call made while a pass is still in progress.
        /// </summary>
        private async void updateRunningDraft()
        {
            if (updateRunningDraftMethodInProgress)
            {
                return;
            }
            
            try
            {
                updateRunningDraftMethodInProgress = true;
                updatePickClock();
                
                //Show the modal to indicate the draft has been paused
                if (UIDraftState != DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    if (!showingPausedModal)
                    {
                        // Only the Paused and Overnight states open the popup, and
                        // showingPausedModal prevents a second popup from stacking.
                        if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Paused || DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Overnight)
                        {
                            showingPausedModal = true;
                            DraftPausedPopupViewModel draftPausedPopupViewModel = new DraftPausedPopupViewModel();
                            DraftPausedPopup modalPage = new DraftPausedPopup(DraftRoomVM.DraftStateInfo.DraftCurrentState, draftPausedPopupViewModel);
                            await MopupService.Instance.PushAsync(modalPage);
                            // Awaiting the close keeps updateRunningDraftMethodInProgress true, so
                            // every poll's updateRunningDraft returns early until the user
                            // dismisses the popup.
                            await modalPage.PopupClosedTask;
                            showingPausedModal = false;
                        }
                    }
                    
                    //If the draft phase has changed to running and the UI doesn't show we are in loadup phase
                    if (!InLoadupPhase && UIDraftState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.NotStarted && DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Drafting)
                    {
                        PlaySoundAndVibrate(SoundEffect.DraftStarted);
                    }
                    
                    updatePickInformationForUser();
                }
                
                //Update if Draft Order Updated
                if (UILastDraftOrderUpdateCounter != DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter && !UpdatingDraftOrder)
                {
                    UpdatingDraftOrder = true;
                    try
                    {
                        DraftOrderVMForDraftRoom draftOrderVMForDraftRoom = await 
                            calmedorWebService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
                        updateDraftOrderData(draftOrderVMForDraftRoom);
                        // The counter is stored only after the update succeeds, so a failed
                        // request is retried on the next poll.
                        UILastDraftOrderUpdateCounter = DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter;
                    }
                    finally
                    {
                        UpdatingDraftOrder = false;
                    }
                }

                //Update the draft events that have happened
                if (UILastDraftRoomEventID != DraftRoomVM.DraftStateInfo.LastDraftRoomEventID && !UpdatingRecentEvents)
                {
                    UpdatingRecentEvents = true;
                    try
                    {
                        // Asks for events after the last applied event ID.
                        IEnumerable<DraftRoomMobileVM_DraftRoomEvent> recentEvents = await 
                            calmedorWebService.GetRecentDraftRoomEvents(new DraftRoomInputModel(DraftRoomVM.LeagueID, UILastDraftRoomEventID, false));
                        // An empty reply leaves UILastDraftRoomEventID unchanged, so the next poll
                        // asks again from the same point.
                        if (recentEvents.Count() > 0)
                        {
                            applyDraftRoomEvents(recentEvents);
                            getFilteredPlayerPool();
                        }
                    }
                    finally
                    {
                        UpdatingRecentEvents = false;
                    }
                }

                // During the load phase both flags are false, which keeps the draft button hidden
                // and the on-clock sound off.
                bool userOnClock = !InLoadupPhase && DraftRoomVM.DraftStateInfo.OnClockTeamID == SiteSettings.TeamID;
                bool approachingOnClock = !InLoadupPhase && DraftRoomVM.DraftStateInfo.NextOnClockTeamID == SiteSettings.TeamID;

                //Reset the data when the pick number changes
                if (UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound || UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick)
                {
                    await getAutoDraftState();

                    if (!UpdatingDraftOrder)
                    {
                        UpdatingDraftOrder = true;
                        try
                        {
                            DraftOrderVMForDraftRoom draftOrderVMForDraftRoom = await
                                calmedorWebService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
                            updateDraftOrderData(draftOrderVMForDraftRoom);
                        }
                        finally
                        {
                            UpdatingDraftOrder = false;
                        }
                    }

                    // Reloads whatever the visible tab depends on: 2 reloads the queue, 3 reloads
                    // the roster or the history, and other modes reload nothing here.
                    switch (PlayerViewMode)
                    {
                        case 2:
                            teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                            updateUIForTeamDraftQueue();
                            break;
                        case 3:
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

                    // PreviousTeamOnClock still holds the team that was on the clock before this
                    // pick. If that was the user's team, the user just picked, so their roster
                    // requirements and queue are reloaded.
                    if (PreviousTeamOnClock == SiteSettings.TeamID)
                    {
                        await getUpcomingDraftPickRosterRequirementsViewModel();
                        teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                        updateUIForTeamDraftQueue();
                    }

                    // Updated only after the check above, so the comparison uses the team from
                    // before this pick.
                    PreviousTeamOnClock = DraftRoomVM.DraftStateInfo.OnClockTeamID;

                    if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Drafting)
                    {
                        if (userOnClock)
                        {
                            // Modes 3 to 5 (picks, board, chat) switch to the players panel when
                            // the user's turn begins; modes 1 and 2 stay as they are.
                            if (PlayerViewMode > 2)
                            {
                                ShowAvailablePlayersPanel();
                            }
                            PlaySoundAndVibrate(SoundEffect.UserIsOnTheClock);
                        }
                    }

                    // Reset for each new pick, so the warning flag starts false for every pick.
                    fifteenSecondWarningPlayed = false;
                }

                // Check if user is on clock and should show draft button
                if ((DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Drafting || DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Overnight) && userOnClock)
                { 
                    if (!ShowDraftButton)
                    {
                        MainThread.BeginInvokeOnMainThread(() => { ShowDraftButton = true; });
                    }
                }
                else
                {
                    if (ShowDraftButton)
                    {
                        MainThread.BeginInvokeOnMainThread(() => { ShowDraftButton = false; });
                    }
                }

                // Stored last so that the next pass compares against the server values handled in
                // this one.
                UIDraftState = DraftRoomVM.DraftStateInfo.DraftCurrentState;
                UIDraftRound = DraftRoomVM.DraftStateInfo.DraftRound;
                UIDraftRoundPick = DraftRoomVM.DraftStateInfo.DraftRoundPick;

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    PickStatusInfo = "ON THE CLOCK:";
                    // Builds the pick label from round and pick, for example round 4 pick 1 gives
                    // "PICK 4.1".
                    PickClockInfo = "PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString();
                    PickTeamInfo = DraftRoomVM.DraftStateInfo.OnClockTeamName;
                });
                soundPlaying = false;
            }
            catch (Exception ex) 
            { 
            }
            finally
            {
                updateRunningDraftMethodInProgress = false;
            }
        }

        /// <summary>
        /// Marks ranked players as taken or free again from each event, matched on PlayerID1.
        /// Drafting clears FreeAgent, ReActivating sets it, and other event types are ignored. The
        /// inner break stops at the first matching player.
        /// </summary>
        private void applyDraftRoomEvents(IEnumerable<DraftRoomMobileVM_DraftRoomEvent> draftRoomEvents)
        {
            foreach (DraftRoomMobileVM_DraftRoomEvent draftRoomEvent in draftRoomEvents)
            {
                foreach (DraftRankedPlayerViewModel draftPlayer in DraftRoomVM.DraftRankedPlayers)
                {
                    if (draftPlayer.PlayerID.Equals(draftRoomEvent.PlayerID1))
                    {
                        switch (draftRoomEvent.EventTypeID)
                        {
                            case (int)DraftRoomEventType.Drafting:
                                {
                                    draftPlayer.FreeAgent = false;
                                    break;
                                }
                            case (int)DraftRoomEventType.ReActivating:
                                {
                                    draftPlayer.FreeAgent = true;
                                    break;
                                }
                            default: break;
                        }
                        break;
                    }
                }
            }
            // Get the index of the last item
            int lastIndex = draftRoomEvents.Count() - 1;

            // Retrieve the last item
            DraftRoomMobileVM_DraftRoomEvent lastDraftRoomEvent = draftRoomEvents.ElementAt(lastIndex);
            UILastDraftRoomEventID = lastDraftRoomEvent.DraftRoomEventID;
            // Also cleared by the caller's finally block.
            UpdatingRecentEvents = false;
        }

        /// <summary>
        /// Shows who just picked as PicksAwayMessage, then restores the user's own pick
        /// information.
        /// </summary>
        private void showLastPlayerDraftedInfo()
        {
            // Nothing is shown when there is no last drafted player name, and the current message
            // stays.
            if (DraftRoomVM.DraftStateInfo.LastDraftedLastName.Trim() == string.Empty) { return; }
            MainThread.BeginInvokeOnMainThread(() =>
            {
                PicksAwayMessage = DraftRoomVM.DraftStateInfo.LastDraftedFantasyTeamName + " pick is in " + DraftRoomVM.DraftStateInfo.LastDraftedPlyerFullDetails;
                // After 4 seconds the pick message is replaced by the user's pick information. The
                // timer fires only once.
                IDispatcherTimer messageTimer = Application.Current.Dispatcher.CreateTimer();
                messageTimer.IsRepeating = false;
                messageTimer.Interval = TimeSpan.FromSeconds(4);
                messageTimer.Tick += (s, e) => { updatePickInformationForUser(); };
                messageTimer.Start();
            });
        }

        #endregion
    }
}

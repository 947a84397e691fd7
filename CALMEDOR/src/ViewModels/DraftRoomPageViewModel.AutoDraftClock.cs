/*
 * Drives part of the draft room screen: the settings action sheet, the team's auto-draft state,
 * the status and countdown labels, and the styling of the panel tabs and position filters. A
 * settings choice or the turn-off command sends the new auto-draft state to calmedorWebService
 * with updateAutoDraftState, reads it back with getAutoDraftState, and then
 * updatePickInformationForUser rebuilds PicksAwayMessage from UsersAutoDraftState and the draft
 * state. Both clock methods turn a second count into a "Xd Xh Xm Xs" label. Some bound values are
 * set through MainThread.BeginInvokeOnMainThread, while the style and visibility setters are
 * written on whatever thread calls them.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using FFImageLoading;
using CALMEDOR;
using CALMEDOR.Communications;
using CALMEDOR.Views;
using Microsoft.VisualBasic;
using Mopups.Services;
using Newtonsoft.Json;
using Plugin.Firebase.CloudMessaging;
using System;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomPageViewModel : BaseViewModel
    {
        
        [RelayCommand]
        async Task ShowSettings()
        {
            // Each toggle entry's label depends on the current value, so the sheet offers the
            // action that a tap would perform. The switch below matches on these exact strings in
            // lower case, so any wording change here must be made in the case labels too.
            string pickNotificationText = "Show Enter/Exit Chat Messages";
            if (ShowEnterExitMessages) { pickNotificationText = "Hide Enter/Exit Chat Messages"; }
            string enableSoundsText = "Enable Sound Effects";
            if (EnableSoundEffects) { enableSoundsText = "Disable Sound Effects"; }
            string enableVibrationsText = "Enable Vibrations";
            if (EnableVibrations) { enableVibrationsText = "Disable Vibrations"; }

            List<string> settingsActionSheetButtons = new();

            settingsActionSheetButtons.Add("Autodraft Off");
            settingsActionSheetButtons.Add("Autodraft On");
            settingsActionSheetButtons.Add("One Pick");
            settingsActionSheetButtons.Add(pickNotificationText);
            settingsActionSheetButtons.Add(enableSoundsText);
            settingsActionSheetButtons.Add(enableVibrationsText);
            // The emergency help entry is offered only when the draft is not a slow draft, so its
            // case below is reachable only then.
            if (!DraftRoomVM.SlowDraft)
            {
                settingsActionSheetButtons.Add("Send Emergency Help Request");
            }       

            // DisplayActionSheet takes its buttons as a string array.
            string[] actionSheetButtons = settingsActionSheetButtons.ToArray();

            // The lambda is queued, not awaited, so the command finishes before the user has
            // picked anything, and all the handling below runs later on the main thread.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // The sheet is shown on the page of the first application window. Tapping Cancel
                // returns "Cancel", and dismissing the sheet can return null; both fall through to
                // the default case and change nothing.
                string result = await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayActionSheet("Draft Room Settings", "Cancel", null, actionSheetButtons);

                // The null-conditional keeps a null result from throwing, because switching on
                // null just reaches the default case.
                switch (result?.ToLower())
                {
                    // Auto-draft states are 0 for off, 1 for on and 2 for one pick, the same codes
                    // that AutoDraftDescription and updatePickInformationForUser read back.
                    case "autodraft off":
                        await updateAutoDraftState(0);
                        updatePickInformationForUser();
                        return;
                    case "autodraft on":
                        await updateAutoDraftState(1);
                        updatePickInformationForUser();
                        return;
                    case "one pick":
                        await updateAutoDraftState(2);
                        updatePickInformationForUser();
                        return;
                    // The show and hide cases do the same thing, since both just flip the flag the
                    // label was built from. The chat messages are rebuilt only when PlayerViewMode
                    // is 5, so the new setting takes effect on the list right away.
                    case "show enter/exit chat messages":
                        ShowEnterExitMessages = !ShowEnterExitMessages;
                        if (PlayerViewMode == 5) { refreshChatMessages(); }
                        return;
                    case "hide enter/exit chat messages":
                        ShowEnterExitMessages = !ShowEnterExitMessages;
                        if (PlayerViewMode == 5) { refreshChatMessages(); }
                        return;
                    case "enable sound effects":
                        // Without a preferences store the choice is dropped entirely, which keeps
                        // the in-memory flag and the stored "EnableDraftRoomSoundEffects" value
                        // from drifting apart.
                        if (preferences == null) { return; }
                        EnableSoundEffects = !EnableSoundEffects;
                        preferences.Set("EnableDraftRoomSoundEffects", EnableSoundEffects);
                        return;
                    case "disable sound effects":
                        if (preferences == null) { return; }
                        EnableSoundEffects = !EnableSoundEffects;
                        preferences.Set("EnableDraftRoomSoundEffects", EnableSoundEffects);
                        return;
                    case "enable vibrations":
                        // Same pattern as the sound setting, persisted under
                        // "EnableDraftRoomVibrations" so the choice is kept between sessions.
                        if (preferences == null) { return; }
                        EnableVibrations = !EnableVibrations;
                        preferences.Set("EnableDraftRoomVibrations", EnableVibrations);
                        return;
                    case "disable vibrations":
                        if (preferences == null) { return; }
                        EnableVibrations = !EnableVibrations;
                        preferences.Set("EnableDraftRoomVibrations", EnableVibrations);
                        return;
                    case "send emergency help request":
                        await insertDraftRoomHelpRequest();
                        return;                        
                    default:
                        return;
                }
            });
        }

        /// <summary>
        /// Sends the new state for this league and team, shows a short toast with either a fixed
        /// success text or the server's own message, and then reloads the state from the server.
        /// The cancellation token source is local and never cancelled, so it only satisfies Show's
        /// signature.
        /// </summary>
        private async Task updateAutoDraftState(int newState)
        {
            AutoDraftStateInputModel updateAutoDraftState = new(DraftRoomVM.LeagueID, SiteSettings.TeamID, newState);
            var response = await calmedorWebService.SetTeamAutoDraftState(updateAutoDraftState);

            CancellationTokenSource cancellationTokenSource1 = new CancellationTokenSource();
            await Toast.Make(response.Status ? "Your auto draft state has been updated." : response.Message, CommunityToolkit.Maui.Core.ToastDuration.Short).Show(cancellationTokenSource1.Token);
            // Reloading means UsersAutoDraftState ends up holding the server's stored value rather
            // than newState. After a failed update, the old state is read back and the display
            // stays consistent with the server.
            await getAutoDraftState();
        }

        /// <summary>
        /// Only a ResultCode of 1 updates UsersAutoDraftState. Any other code leaves the previous
        /// value in place without a message.
        /// </summary>
        private async Task getAutoDraftState()
        {
            AutoDraftStateInputModel getTeamAutoDraftState = new(DraftRoomVM.LeagueID, SiteSettings.TeamID);
            ResponseModel response = await calmedorWebService.GetTeamAutoDraftState(getTeamAutoDraftState);
            if (response.ResultCode == 1)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Convert.ToInt32 turns a null Data into 0, which this class treats as manual
                    // drafting. The assignment is queued to the main thread because the property
                    // feeds the bound UI.
                    UsersAutoDraftState = Convert.ToInt32(response.Data);
                });
            }
        }

        private async Task insertDraftRoomHelpRequest()
        {
            // The help request carries the league and team with an empty message text.
            DraftRoomHelpRequestInputModel newRequest = new(DraftRoomVM.LeagueID, SiteSettings.TeamID, string.Empty);
            ResponseModel response = await calmedorWebService.InsertDraftRoomHelpRequest(newRequest);
            // A toast confirms only success. A failed request shows nothing to the user.
            if (response.ResultCode == 1)
            {
                CancellationTokenSource cancellationTokenSource1 = new CancellationTokenSource();
                await Toast.Make("The Commish has been sent a help request and will be in contact.", CommunityToolkit.Maui.Core.ToastDuration.Short).Show(cancellationTokenSource1.Token);
            }
        }

        /// <summary>
        /// Follows the same path as the "Autodraft Off" sheet entry: it sends state 0, reloads the
        /// state and then refreshes the status text.
        /// </summary>
        [RelayCommand]
        async Task TurnOffAutoDraft()
        {
            await updateAutoDraftState(0);
            updatePickInformationForUser();
        }
        
        /// <summary>
        /// Builds the status line in order of precedence. An unpopulated view model clears the
        /// message at once. A paused, pending-start or overnight draft overrides everything else.
        /// Otherwise the text depends on UsersAutoDraftState. For example, with state 0, 3 picks to
        /// go and the draft order known, it reads "You are 3 picks away".
        /// </summary>
        private void updatePickInformationForUser()
        {
            if (!draftRoomVMPopulated)
            {
                PicksAwayMessage = string.Empty;
                return;
            }
            
            // This text is the fallback for an unrecognised UsersAutoDraftState, because the
            // default case below leaves it untouched.
            string pickStatusMsg = "You are " + NumberOfPicksUntilUsersTeamOnClock.ToString() + " picks away";

            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Paused)
            {
                pickStatusMsg = "The draft is paused.";
            }
            else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.PendingStart)
            {
                // An empty string hides the status while the draft is pending start.
                pickStatusMsg = string.Empty;
            }
            else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Overnight)
            {
                pickStatusMsg = "Overnight pause.";
            }
            else
            {
                switch (UsersAutoDraftState)
                {
                    case 0:
                        // A count of -1 means the team has no picks left. It is checked before the
                        // 0 and positive cases, so a negative count never produces a "picks away"
                        // message.
                        if (NumberOfPicksUntilUsersTeamOnClock == -1)
                        {
                            pickStatusMsg = "You have no more picks";
                        }
                        
                        else if (NumberOfPicksUntilUsersTeamOnClock == 0)
                        {
                            // With 0 picks to go, a draft that has not started means the team
                            // holds the first pick; once the draft is running, it means the team
                            // is on the clock.
                            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.NotStarted)
                            {
                                // Either the order notification flag or DraftOrderHasBeenSet is
                                // enough to treat the order as known. Until then, the text says
                                // the draft is still filling.
                                if (DraftRoomVM.DraftOrderNotificationSent || DraftOrderHasBeenSet == true)
                                {
                                    pickStatusMsg = "You have the first pick";
                                }
                                else
                                {
                                    pickStatusMsg = "Waiting for draft to fill";
                                }
                                
                            }
                            else
                            {
                                pickStatusMsg = "You are on the clock";
                            }                            
                        }
                        else
                        {
                            // The same order-known test guards the positive case, so for example 4
                            // picks away is shown only once the order exists.
                            if (DraftRoomVM.DraftOrderNotificationSent || DraftOrderHasBeenSet == true)
                            {
                                pickStatusMsg = "You are " + NumberOfPicksUntilUsersTeamOnClock.ToString() + " picks away";
                            }
                            else
                            {
                                pickStatusMsg = "Waiting for draft to fill";
                            }
                            
                        }
                        break;
                    case 1:
                        pickStatusMsg = "You are on Auto Draft";
                        break;
                    case 2:
                        pickStatusMsg = "You are on Auto Draft [1-PICK]";
                        break;
                    default:
                        break;
                }
            }

            // Only the final assignment is queued to the main thread. The text itself is computed
            // on the calling thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                PicksAwayMessage = pickStatusMsg;
            });
        }

        /// <summary>
        /// A slow draft whose order notification has not gone out shows a fixed label instead of a
        /// countdown. Every other case falls through to the countdown display.
        /// </summary>
        private void updateDraftCountdownClock()
        {
            if (DraftRoomVM.SlowDraft && !DraftRoomVM.DraftOrderNotificationSent)
            {
                PickClock = "Starts When Full";
                PickClockFontSize = 12;
                return;
            }

            displayDraftCountdownClock();
        }

        /// <summary>
        /// Formats SecondsUntilDraftStarts by taking whole days, then hours, then minutes,
        /// subtracting each from the remainder. Days and hours are left out when they are zero, but
        /// minutes always appear. For example, 90061 gives 1d with 3661 left, then 1h with 61 left,
        /// then 1m with 1 left, producing "1d 1h 1m 1s". Here the properties are set directly on
        /// the calling thread, unlike updatePickClock.
        /// </summary>
        private void displayDraftCountdownClock()
        {
            string pickClockLabel = "";
            long secondsUntilDraftStarts = DraftRoomVM.DraftStateInfo.SecondsUntilDraftStarts;
            // A start time already in the past is clamped to zero, so the label shows "0m 0s"
            // instead of negative parts.
            if (secondsUntilDraftStarts < 0) { secondsUntilDraftStarts = 0; }

            // Days
            if (secondsUntilDraftStarts >= 86400)
            {
                // Whole days
                var days = secondsUntilDraftStarts / 86400;
                pickClockLabel = days.ToString() + "d ";
                secondsUntilDraftStarts = secondsUntilDraftStarts - (days * 86400);
            }

            // Hours
            if (secondsUntilDraftStarts >= 3600)
            {
                // Whole hours
                var hours = secondsUntilDraftStarts / 3600;
                pickClockLabel = pickClockLabel + hours.ToString() + "h ";
                secondsUntilDraftStarts = secondsUntilDraftStarts - (hours * 3600);
            }

            // Minutes
            if (secondsUntilDraftStarts >= 60)
            {
                // Whole minutes
                var minutes = secondsUntilDraftStarts / 60;
                pickClockLabel = pickClockLabel + minutes.ToString() + "m ";
                secondsUntilDraftStarts = secondsUntilDraftStarts - (minutes * 60);
            }
            else
            {
                // The "0m" is always written under a minute, so 45 seconds shows as "0m 45s".
                // Exactly 3600 seconds shows as "1h 0m 0s".
                pickClockLabel = pickClockLabel + "0m ";
            }

            pickClockLabel = pickClockLabel + secondsUntilDraftStarts.ToString() + "s";
            PickClockFontSize = 12;
            PickClock = pickClockLabel;
        }

        private void updatePickClock()
        {
            // Time left is the pick allowance minus the time already used, clamped at zero. For
            // example, 90 and 20 give 70 seconds, which formats as "1m 10s".
            long secondsLeftOnClock = DraftRoomVM.DraftStateInfo.TimePerPick - DraftRoomVM.DraftStateInfo.TimeElapsed;
            if (secondsLeftOnClock < 0) { secondsLeftOnClock = 0; }

            string timeLeftOnPickClockLabel = "";
            // secondsLeftOnClock stays unchanged for the fifteen-second test below, while this
            // copy is used up by the unit breakdown.
            long secondsRemaining = secondsLeftOnClock;

            // Days
            if (secondsRemaining >= 86400)
            {
                // Whole days
                var days = secondsRemaining / 86400;
                timeLeftOnPickClockLabel = days.ToString() + "d ";
                secondsRemaining = secondsRemaining - (days * 86400);
            }

            // Hours
            if (secondsRemaining >= 3600)
            {
                // Whole hours
                var hours = secondsRemaining / 3600;
                timeLeftOnPickClockLabel = timeLeftOnPickClockLabel + hours.ToString() + "h ";
                secondsRemaining = secondsRemaining - (hours * 3600);
            }

            // Minutes
            if (secondsRemaining >= 60)
            {
                // Whole minutes
                var minutes = secondsRemaining / 60;
                timeLeftOnPickClockLabel = timeLeftOnPickClockLabel + minutes.ToString() + "m ";
                secondsRemaining = secondsRemaining - (minutes * 60);
            }
            else
            {
                timeLeftOnPickClockLabel = timeLeftOnPickClockLabel + "0m ";
            }

            // Seconds
            string pickClockLabel = timeLeftOnPickClockLabel + secondsRemaining.ToString() + "s";
            // The warning needs all four conditions: the draft is in the drafting state, the
            // warning has not yet played, 15 or fewer seconds remain, and the user's own team is
            // on the clock.
            bool usersTeamIsOnClock = DraftRoomVM.DraftStateInfo.OnClockTeamID == SiteSettings.TeamID;
            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.Drafting && fifteenSecondWarningPlayed == false && secondsLeftOnClock <= 15 && usersTeamIsOnClock == true) 
            {
                PlaySoundAndVibrate(SoundEffect.FifteenSecondsLeftForUsersPick);
                // Setting the flag makes the warning sound only once per pick. Nothing in this
                // method clears it again.
                fifteenSecondWarningPlayed = true;
            }

            // The label is computed here, but the assignment is queued to the main thread for the
            // bound view.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                PickClock = pickClockLabel;
            });
        }

        /// <summary>
        /// Copies the pick count and rebuilds the draft order list for the current team on the main
        /// thread. It does not refresh PicksAwayMessage, so the status text changes only when
        /// updatePickInformationForUser runs.
        /// </summary>
        private void updateDraftOrderData(DraftOrderVMForDraftRoom draftOrderVM)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NumberOfPicksUntilUsersTeamOnClock = draftOrderVM.NumOfPicksTilUsersTeamOnClock;                
                // The old cells are cleared before the new ones from GetDraftOrderCells are put
                // in.
                DraftOrderCells.Clear();
                List<DraftOrderCell> draftOrderCells = draftOrderVM.GetDraftOrderCells(SiteSettings.TeamID);
                DraftOrderCells.ReplaceRange(draftOrderCells);
            });
            
        }

        #region Auto Draft Properties
        /// <summary>
        /// The auto-draft row collapses to height 0 only for manual drafting (state 0). Any other
        /// value, including unknown ones, gives a height of 80.
        /// </summary>
        public int AutoDraftRowHeight
        {
            get
            {
                if (UsersAutoDraftState == 0)
                {
                    return 0;
                }
                else
                {
                    return 80;
                }
            }
        }

        /// <summary>
        /// States 1 and any unrecognised value both read "Autodraft"; only 0 and 2 have their own
        /// text.
        /// </summary>
        public string AutoDraftDescription
        {
            get
            {
                string returnValue = "Autodraft";

                switch (UsersAutoDraftState)
                {
                    case 0:
                        returnValue = "Manual Draft";
                        break;
                    case 1:
                        returnValue = "Autodraft";
                        break;
                    case 2:
                        returnValue = "Autodraft (1-pick)";
                        break;
                    default:
                        returnValue = "Autodraft";
                        break;
                }
                        
                return returnValue;
            }
        }

        /// <summary>
        /// True for every non-zero state, so one-pick mode also counts as auto-draft.
        /// </summary>
        public bool OnAutoDraft
        {
            get
            {
                return UsersAutoDraftState != 0;
            }
        }
        #endregion

        #region Show/Hide Panels
        /// <summary>
        /// Hides every content grid, shows the busy grid, and marks every menu icon and label as
        /// inactive. Each style is looked up by key in the application resources, so a missing key
        /// throws at this point. PlayerViewMode is set to 1, the same value the players panel uses.
        /// </summary>
        private void ShowBusyPanel()
        {
            BusyGridIsVisible = true;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;

            PlayersMenuImageSource = "navicon_players_inactive.png";
            QueueMenuImageSource = "navicon_queue_inactive.png";
            PicksMenuImageSource = "navicon_rosters_inactive.png";
            BoardMenuImageSource = "navicon_draftboard_inactive.png";
            ChatMenuImageSource = "navicon_chat_inactive.png";

            PlayersMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            PlayerViewMode = 1;
        }

        /// <summary>
        /// Shows only the players grid and marks the players icon and label as active, with every
        /// other tab inactive.
        /// </summary>
        [RelayCommand]
        private void ShowAvailablePlayersPanel()
        {
            BusyGridIsVisible = false;
            PlayersGridIsVisible = true;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;

            PlayersMenuImageSource = "navicon_players_active.png";
            QueueMenuImageSource = "navicon_queue_inactive.png";
            PicksMenuImageSource = "navicon_rosters_inactive.png";
            BoardMenuImageSource = "navicon_draftboard_inactive.png";
            ChatMenuImageSource = "navicon_chat_inactive.png";

            PlayersMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            QueueMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            PlayerViewMode = 1;
        }
        #endregion

        #region Players Menu Methods
        /// <summary>
        /// Toggles the search panel. The branch is chosen by ShowSearchPanel's value before the
        /// tap, and the flag is flipped only at the end. Closing collapses the panel to height 0,
        /// restores the plain search styles, clears the text and reloads the player pool. Opening
        /// expands it to height 50 and swaps in the active frame and the white icon.
        /// </summary>
        [RelayCommand]
        private void FilterBySearch()
        {
            if (ShowSearchPanel == true)
            {
                SearchPanelHeight = 0;

                SearchFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilter"];
                SearchIconStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["VisibleButton"];
                SearchIconWhiteStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["InvisibleButton"];

                // The search text is cleared before getFilteredPlayerPool runs, so the reload is
                // no longer narrowed by the old search.
                PlayerSearchText = string.Empty;
                // The string message goes to any recipient registered with the default
                // WeakReferenceMessenger for strings.
                WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");
                getFilteredPlayerPool();
            }
            else
            {
                SearchPanelHeight = 50;

                SearchFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                SearchIconStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["InvisibleButton"];
                SearchIconWhiteStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["VisibleButton"];
            }

            ShowSearchPanel = !ShowSearchPanel;
        }

        /// <summary>
        /// Resets the filter to "all". Each position frame gets back its own position style, and
        /// every label and border gets its inactive style, so no position appears selected.
        /// </summary>
        private void FilterByAllPositions()
        {
            PlayerPositionFilter = "all";

            QBFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterDST"];

            QBLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];

            QBDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Tapping QB while QB is already the filter clears the filter back to "all". Otherwise the
        /// filter becomes "qb", and QB gets the active frame, label and border while the other
        /// positions get their defaults. The filter values are compared in lower case.
        /// </summary>
        [RelayCommand]
        private void FilterByQB()
        {
            if (PlayerPositionFilter == "qb")
            {
                FilterByAllPositions();
            }
            else
            {
                PlayerPositionFilter = "qb";

                QBFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                RBFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterRB"];
                WRFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterWR"];
                TEFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterTE"];
                FlexFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
                KFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPK"];
                DSTFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterDST"];

                QBLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
                RBLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                WRLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                TELabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                FlexLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                KLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                DSTLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                QBDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
                RBDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                WRDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                TEDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                FlexDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                KDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                DSTDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            }
        }

        /// <summary>
        /// Same toggle as the QB filter, using "rb" and highlighting only the RB frame, label and
        /// border.
        /// </summary>
        [RelayCommand]
        private void FilterByRB()
        {
            if (PlayerPositionFilter == "rb")
            {
                FilterByAllPositions();
            }
            else
            {
                PlayerPositionFilter = "rb";

                QBFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterQB"];
                RBFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                WRFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterWR"];
                TEFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterTE"];
                FlexFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
                KFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPK"];
                DSTFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterDST"];

                QBLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                RBLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
                WRLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                TELabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                FlexLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                KLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                DSTLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterPos"];

                QBDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                RBDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
                WRDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                TEDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                FlexDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                KDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
                DSTDraftPosBorderFrameStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            }
        }
        #endregion
        
    }
}

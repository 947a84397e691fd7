/*
 * Drives the admin draft room screen. An action sheet offers draft-control actions that fit the
 * current draft state and sends the chosen one to the web service; for start and rewind it also
 * reloads the page behind a busy panel. The team's auto-draft state is written and then read back
 * from the server, and three read-only properties derive the auto-draft row height, label and flag
 * from that stored value. Clock methods turn second counts into "d h m s" text for the pre-draft
 * countdown and for the current pick. The rest switches which content grid is visible and toggles
 * the search panel and position filters by swapping resource styles.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using FFImageLoading;
using System.Timers;
using Newtonsoft.Json;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomAdminModePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Builds the action sheet choices from DraftCurrentState. NotStarted offers start,
        /// InProgress offers rewind and pause, and Paused offers rewind and resume. Any other
        /// state, such as an overnight pause, leaves only Cancel.
        /// </summary>
        [RelayCommand]
        private async Task ShowSettings()
        {
            var buttons = new List<string>();

            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStateInfoMobile.DraftState.NotStarted)
            {
                buttons.Add("Start Draft");
            }
            else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStateInfoMobile.DraftState.InProgress)
            {
                buttons.Add("Rewind Pick");
                buttons.Add("Pause Draft");
            }
            else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStateInfoMobile.DraftState.Paused)
            {
                buttons.Add("Rewind Pick");
                buttons.Add("Resume Draft");
            }

            var buttonList = buttons.ToArray();

            // The chosen text is lower-cased so it matches the case labels below. Cancel becomes
            // "cancel", and a dismissed sheet gives null through the ?. operator. Neither matches
            // a case, so the method ends without calling the service.
            string action = (await Application.Current.MainPage.DisplayActionSheet("Draft Room Actions", "Cancel", null, buttonList))?.ToLower();

            switch (action)
            {
                // Start and rewind first hide every content grid behind the busy panel. They then
                // set firstLoad and await AppearingAsync, so the page is rebuilt from the server's
                // new state before IsBusy is cleared. If the service call throws, the remaining
                // steps of the case are skipped, including IsBusy = false and the final message.
                case "start draft":
                    ShowBusyPanel();
                    PicksAwayMessage = "Starting Draft";
                    // Every action builds its request from the current session ID and this
                    // league's ID.
                    DraftRoomInputModel inputModel1 = new DraftRoomInputModel(SiteSettings.SessionID, LeagueID);
                    await calmedorWebService.BeginDraft(inputModel1);                    
                    firstLoad = true;
                    await this.AppearingAsync();
                    IsBusy = false;
                    PicksAwayMessage = "Draft Started";
                    break;

                case "rewind pick":
                    ShowBusyPanel();
                    PicksAwayMessage = "Rewinding Pick";
                    DraftRoomInputModel inputModel2 = new DraftRoomInputModel(SiteSettings.SessionID, LeagueID);
                    await calmedorWebService.RewindDraftPick(inputModel2);                    
                    firstLoad = true;
                    await this.AppearingAsync();
                    IsBusy = false;
                    PicksAwayMessage = "Pick rewind complete";
                    break;

                // The same input model is sent to RestartDraft and then to BeginDraft, in that
                // order, before the page reloads.
                case "restart draft":
                    ShowBusyPanel();
                    PicksAwayMessage = "Restarting Draft";
                    DraftRoomInputModel inputModel3 = new DraftRoomInputModel(SiteSettings.SessionID, LeagueID);
                    await calmedorWebService.RestartDraft(inputModel3);
                    await calmedorWebService.BeginDraft(inputModel3);                    
                    firstLoad = true;
                    await this.AppearingAsync();
                    IsBusy = false;
                    PicksAwayMessage = "Draft restarted";
                    break;

                // Pause and resume only report progress through PicksAwayMessage. They neither
                // show the busy panel nor reload the page.
                case "pause draft":
                    PicksAwayMessage = "Pausing Draft";
                    DraftRoomInputModel inputModel4 = new DraftRoomInputModel(SiteSettings.SessionID, LeagueID);
                    await calmedorWebService.PauseDraft(inputModel4);                    
                    PicksAwayMessage = "Draft Paused";
                    break;

                case "resume draft":
                    PicksAwayMessage = "Resume Draft";
                    DraftRoomInputModel inputModel5 = new DraftRoomInputModel(SiteSettings.SessionID, LeagueID);
                    await calmedorWebService.ResumeDraft(inputModel5);                    
                    PicksAwayMessage = "Draft Resume";
                    break;
            }
        }

        /// <summary>
        /// Sends the requested auto-draft state for the signed-in team in this league and shows a
        /// short toast. It then reads the state back, so UsersAutoDraftState ends up holding what
        /// the server returns rather than newState itself.
        /// </summary>
        private async Task updateAutoDraftState(int newState)
        {
            AutoDraftStateInputModel inputModel = new AutoDraftStateInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID, newState);
            var response = await calmedorWebService.SetTeamAutoDraftState(inputModel);

            var cts = new CancellationTokenSource();
            // The toast says the state was updated only when the server accepts it, else it
            // shows the server's message.
            await Toast.Make(response.Status ? "Your auto draft state has been updated." : response.Message, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cts.Token);

            // The read-back runs whether or not the update succeeded, so the displayed state
            // always follows the server.
            await getAutoDraftState();
        }

        /// <summary>
        /// Only a ResultCode of 1 updates UsersAutoDraftState; any other code keeps the previous
        /// value. The write is posted to the main thread, so it reaches the UI from whatever thread
        /// the method resumed on after the await.
        /// </summary>
        private async Task getAutoDraftState()
        {
            AutoDraftStateInputModel inputModel = new AutoDraftStateInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
            var response = await calmedorWebService.GetTeamAutoDraftState(inputModel);

            if (response.ResultCode == 1)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    UsersAutoDraftState = Convert.ToInt32(response.Data);
                });
            }
        }

        /// <summary>
        /// Files a help request for the team, passing an empty string as the third argument. A
        /// confirmation toast appears only when ResultCode is 1; any other result gives the user no
        /// feedback.
        /// </summary>
        private async Task insertDraftRoomHelpRequest()
        {
            DraftRoomHelpRequestInputModel helpRequestInputModel = new DraftRoomHelpRequestInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID, string.Empty);
            var helpRequestResponse = await calmedorWebService.InsertDraftRoomHelpRequest(helpRequestInputModel);

            if (helpRequestResponse.ResultCode == 1)
            {
                var cts = new CancellationTokenSource();
                await Toast.Make("The Commish has been sent a help request and will be in contact.", CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cts.Token);
            }
        }

        /// <summary>
        /// Passes 0 as the new state and then refreshes the pause message. The state has already
        /// been read back inside updateAutoDraftState before the message refresh runs.
        /// </summary>
        [RelayCommand]
        private async Task TurnOffAutoDraft()
        {
            await updateAutoDraftState(0);
            updatePickInformationForUser();
        }

        /// <summary>
        /// Until the draft room data has been populated, the message is cleared and DraftRoomVM is
        /// not read at all. This clearing runs on the calling thread, while the later assignment is
        /// posted to the main thread.
        /// </summary>
        private void updatePickInformationForUser()
        {
            if (!draftRoomVMPopulated)
            {
                PicksAwayMessage = string.Empty;
                return;
            }

            string pickStatusMsg = string.Empty;

            // Only the two paused states produce text. In any other state pickStatusMsg stays
            // empty, and PicksAwayMessage keeps whatever it last held, for example "Draft Started"
            // set by ShowSettings.
            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStateInfoMobile.DraftState.Paused)
            {
                pickStatusMsg = "The draft is paused.";
            }
            else
            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStateInfoMobile.DraftState.PausedOvernight)
            {
                pickStatusMsg = "Overnight pause.";
            }

            if (!string.IsNullOrEmpty(pickStatusMsg))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    PicksAwayMessage = pickStatusMsg;
                });
            }
        }

        /// <summary>
        /// A slow draft whose draft order notification has not been sent gets a fixed "Starts When
        /// Full" label instead of a countdown. Every other case shows the seconds until the draft
        /// starts.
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
        /// Splits SecondsUntilDraftStarts into days, hours, minutes and seconds by repeated
        /// division and subtraction. Days and hours appear only when non-zero, but minutes always
        /// appear. Unlike updatePickClock, this method sets PickClock directly on the calling
        /// thread.
        /// </summary>
        private void displayDraftCountdownClock()
        {
            string delimiter = "";

            long timeLeft = DraftRoomVM.DraftStateInfo.SecondsUntilDraftStarts;

            // Negative values are clamped, so the clock reads "0m 0s" rather than showing negative
            // parts.
            if (timeLeft < 0)
                timeLeft = 0;

            // Compute days
            if (timeLeft >= Constants.SECONDS_IN_DAY)
            {
                // If the constants hold 86400, 3600 and 60, then 3725 seconds gives "1h 2m 5s", 45
                // gives "0m 45s", and 86405 gives "1d 0m 5s". In the last case the hour part is
                // skipped, but the minute part still prints.
                long daysOnClock = timeLeft / Constants.SECONDS_IN_DAY;
                delimiter = daysOnClock.ToString() + "d ";
                timeLeft -= (daysOnClock * Constants.SECONDS_IN_DAY);
            }

            // Compute hours
            if (timeLeft >= Constants.SECONDS_IN_HOUR)
            {
                long hoursOnClock = timeLeft / Constants.SECONDS_IN_HOUR;
                delimiter = delimiter + hoursOnClock.ToString() + "h ";
                timeLeft -= (hoursOnClock * Constants.SECONDS_IN_HOUR);
            }


            // Compute minutes
            if (timeLeft >= Constants.SECONDS_IN_MINUTE)
            {
                long minutesOnClock = timeLeft / Constants.SECONDS_IN_MINUTE;
                delimiter = delimiter + minutesOnClock.ToString() + "m ";
                timeLeft -= (minutesOnClock * Constants.SECONDS_IN_MINUTE);
            }
            else
            {
                // When less than a minute remains, a literal zero-minute part is added, so the
                // text always has at least minutes and seconds.
                delimiter += "0m ";
            }

            // Compute seconds (whatever is left after all the other calculations.)
            delimiter = delimiter + timeLeft.ToString() + "s";
            PickClockFontSize = 12;
            PickClock = delimiter;
        }

        /// <summary>
        /// Remaining pick time is TimePerPick minus TimeElapsed, clamped at zero, and is formatted
        /// the same way as the countdown. With a 60-second minute, 90 seconds per pick and 30
        /// elapsed gives 60, shown as "1m 0s".
        /// </summary>
        private void updatePickClock()
        {
            long timeLeft = DraftRoomVM.DraftStateInfo.TimePerPick - DraftRoomVM.DraftStateInfo.TimeElapsed;

            if (timeLeft < 0)
                timeLeft = 0;

            string delimiter = "";
            long timePerPickRemaining = timeLeft;

            // Compute days
            if (timePerPickRemaining >= Constants.SECONDS_IN_DAY)
            {
                // timeLeft and timePerPickRemaining are still equal at this point, so dividing
                // either one gives the same day count.
                long daysOnClock = timeLeft / Constants.SECONDS_IN_DAY;
                delimiter = daysOnClock.ToString() + "d ";
                timePerPickRemaining -= (daysOnClock * Constants.SECONDS_IN_DAY);
            }

            // Compute hours
            if (timePerPickRemaining >= Constants.SECONDS_IN_HOUR)
            {
                long hoursOnClock = timePerPickRemaining / Constants.SECONDS_IN_HOUR;
                delimiter = delimiter + hoursOnClock.ToString() + "h ";
                timePerPickRemaining -= (hoursOnClock * Constants.SECONDS_IN_HOUR);
            }


            // Compute minutes
            if (timePerPickRemaining >= Constants.SECONDS_IN_MINUTE)
            {
                long minutesOnClock = timePerPickRemaining / Constants.SECONDS_IN_MINUTE;
                delimiter = delimiter + minutesOnClock.ToString() + "m ";
                timePerPickRemaining -= (minutesOnClock * Constants.SECONDS_IN_MINUTE);
            }
            else
            {
                delimiter += "0m ";
            }

            // Compute seconds (whatever is left after all the other calculations.)
            string pickClockToDisplay = string.Empty;
            delimiter = delimiter + timePerPickRemaining.ToString() + "s";

            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStateInfoMobile.DraftState.Paused)
            {
                pickClockToDisplay = "ON THE CLOCK: PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString() + " (PAUSED)";
            }
            else
            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStateInfoMobile.DraftState.PausedOvernight)
            {
                pickClockToDisplay = "ON THE CLOCK: PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString() + " (O/N PAUSE)";
            }
            else
            {
                pickClockToDisplay = "ON THE CLOCK: PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString();
            }

            string pickClock = DraftRoomVM.DraftStateInfo.OnClockTeamName;
            string pickClockLabel = delimiter;

            // Only the formatted time text is assigned to PickClock, and the assignment is posted
            // to the main thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {                    
                PickClock = pickClockLabel;
            });
        }
        /// <summary>
        /// Copies the number of picks until the user's team is on the clock and rebuilds the draft
        /// order cells for SiteSettings.TeamID. Both updates run together on the main thread. The
        /// collection is cleared before ReplaceRange, so no cells from the previous order remain.
        /// </summary>
        private void updateDraftOrderData(DraftOrderVMForDraftRoom draftOrderVM)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NumberOfPicksUntilUsersTeamOnClock = draftOrderVM.NumOfPicksTilUsersTeamOnClock;
                DraftOrderCells.Clear();
                List<DraftOrderCell> list = draftOrderVM.GetDraftOrderCells(SiteSettings.TeamID);
                DraftOrderCells.ReplaceRange(list);
            });
        }

        /// <summary>
        /// Collapses the auto-draft row to height 0 when the user drafts manually. Every other
        /// state value, including unlisted ones, gets a height of 80.
        /// </summary>
        public int AutoDraftRowHeight
        {
            get
            {
                if (UsersAutoDraftState == Convert.ToInt32(DraftConstants.DraftAutoPickState.Manual))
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
        /// Maps the state to a label. Any value not listed falls to the default and reads
        /// "Autodraft", which agrees with OnAutoDraft treating every non-Manual state as on.
        /// </summary>
        public string AutoDraftDescription
        {
            get
            {
                string description = string.Empty;

                switch (UsersAutoDraftState)
                {
                    case (int)DraftConstants.DraftAutoPickState.Manual:
                        description = "Manual Draft";
                        break;
                    case (int)DraftConstants.DraftAutoPickState.Automatic:
                        description = "Autodraft";
                        break;
                    case (int)DraftConstants.DraftAutoPickState.AutomaticOnce:
                        description = "Autodraft (1-pick)";
                        break;
                    default:
                        description = "Autodraft";
                        break;
                }

                return description;
            }
        }

        public bool OnAutoDraft
        {
            get
            {
                return (UsersAutoDraftState != Convert.ToInt32(DraftConstants.DraftAutoPickState.Manual));
            }
        }

        /// <summary>
        /// Shows only the busy grid and resets every menu icon and label style to inactive, so no
        /// tab looks selected while the page reloads. PlayerViewMode is set to Players, the same
        /// mode ShowAvailablePlayersPanel sets.
        /// </summary>
        private void ShowBusyPanel()
        {
            BusyGridIsVisible = true;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PlayerViewMode = (int)DraftConstants.DraftRoomMobileViewMode.Players;
        }

        /// <summary>
        /// Makes the players grid the only visible one and marks only the players tab as active.
        /// Every other grid, icon and style is reset, so switching from any panel leaves exactly
        /// one tab highlighted.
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

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_active.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PlayerViewMode = (int)DraftConstants.DraftRoomMobileViewMode.Players;
         }

        /// <summary>
        /// Toggles the search panel. The branch tests the old value of ShowSearchPanel, which is
        /// flipped only at the end of the method.
        /// </summary>
        [RelayCommand]
        private void FilterBySearch()
        {
            if (ShowSearchPanel)
            {
                // Close the search panel
                SearchPanelHeight = 0;
                SearchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                SearchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
                SearchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];
                // Closing clears the search text and sends the "HideKeyboardForSearch" string
                // through the weak-reference messenger for any registered recipient. It then
                // reruns getFilteredPlayerPool, so the list is no longer narrowed by the cleared
                // text.
                PlayerSearchText = string.Empty;

                // Close the soft keyboard if it happened to be open...
                WeakReferenceMessenger.Default.Send<string>("HideKeyboardForSearch");
                getFilteredPlayerPool();
            }
            else
            {
                // Open the search panel up
                SearchPanelHeight = 50;
                // Opening gives the frame its active style and swaps which of the two search icons
                // is visible. The player list is not refiltered here.
                SearchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                SearchIconStyle = (Style)Application.Current.Resources["InvisibleButton"];
                SearchIconWhiteStyle = (Style)Application.Current.Resources["VisibleButton"];
            }

            ShowSearchPanel = !ShowSearchPanel;
        }

        /// <summary>
        /// Resets the filter to "all" and gives each position button its own position frame style
        /// plus the inactive label and border styles, so no position looks selected.
        /// </summary>
        private void FilterByAllPositions()
        {
            PlayerPositionFilter = "all";
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Tapping the QB filter while it is already active returns to all positions. Otherwise QB
        /// becomes the filter: only the QB frame, label and border take the active styles, and
        /// every other position gets its default styles.
        /// </summary>
        [RelayCommand]
        private void FilterByQB()
        {
            if (PlayerPositionFilter == "qb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "qb";
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Works like FilterByQB for "rb". A second tap returns to all positions; otherwise only
        /// the RB button takes the active styles.
        /// </summary>
        [RelayCommand]
        private void FilterByRB()
        {
            if (PlayerPositionFilter == "rb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "rb";
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }
    }
}

/*
 * Holds the draft room page's command surface and its timed background refresh. The two collection
 * fields and every method here are exposed to the page through source-generated observable
 * properties and commands. AppearingAsync, DisappearingAsync and Close share a set of flags and
 * three dispatcher timers. AppearingAsync arms one-shot timers for draft state, chat and draft
 * order checks. DisappearingAsync pauses them and may start a data reload. Close stops whichever
 * timers are still running and resets the flags, so the next AppearingAsync builds its handlers on
 * the reused or new timers from a clean state.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Communications;
using CALMEDOR.MobilePages;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using System.Collections.ObjectModel;

namespace CALMEDOR.ViewModels
{
    [QueryProperty("LTUID", "LTUID")]
    public partial class DraftRoomPageViewModel : BaseViewModel
    {
        /// <summary>
        /// The toolkit generates a public ChatMessagesCollection property from this field, raising
        /// change notification when a new collection is assigned.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<DraftRoomMobileVM_ChatMessage> chatMessagesCollection;

        /// <summary>
        /// Generates TeamRosterPositionSummaryCollection the same way; assigning a new collection
        /// notifies the page.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<RosterPositionDrafted> teamRosterPositionSummaryCollection;

        /// <summary>
        /// Each [RelayCommand] method produces a command named after it with a Command suffix;
        /// Task-returning methods become async commands. Awaiting Task.Delay(0) completes at once
        /// and keeps the method a valid async body.
        /// </summary>
        [RelayCommand]
        private async Task ShowSettings()
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task TurnOffAutoDraft()
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private void ShowTeamRosters()
        {
        }

        [RelayCommand]
        private void ShowDraftHistory()
        {
        }

        /// <summary>
        /// Commands with a parameter are generated as typed commands, so the value bound as the
        /// command parameter must be a DraftRoomMobileVM_DraftedPlayer.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForDraftedPlayer(DraftRoomMobileVM_DraftedPlayer draftedPlayer)
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task ShowPlayerCardForDraftPick(DraftPickForMobile draftPick)
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task Navigating()
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task NavigatingCompleted()
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private void ShowAvailablePlayersPanel()
        {
        }

        [RelayCommand]
        private void FilterBySearch()
        {
        }

        [RelayCommand]
        private void FilterByQB()
        {
        }

        [RelayCommand]
        private void FilterByRB()
        {
        }

        [RelayCommand]
        private void FilterByWR()
        {
        }

        [RelayCommand]
        private void FilterByTE()
        {
        }

        [RelayCommand]
        private void FilterByFlex()
        {
        }

        [RelayCommand]
        private void FilterByK()
        {
        }

        [RelayCommand]
        private void FilterByDST()
        {
        }

        [RelayCommand]
        private void FilterByRookies()
        {
        }

        [RelayCommand]
        private void SearchPlayers()
        {
        }

        [RelayCommand]
        private void SearchPlayersTextChanged()
        {
        }

        [RelayCommand]
        private async Task AvailablePlayerAction(DraftRankedPlayerViewModel player)
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task ShowPlayerCard(DraftRankedPlayerViewModel player)
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task ShowPlayerStatsSection(DraftRankedPlayerViewModel player)
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// The column title arrives as the string command parameter from the page.
        /// </summary>
        [RelayCommand]
        private async Task SortByColumn(string columnTitle)
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task SwitchBetweenRankAndADPColumn()
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task ShowQueue()
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// The generated QueueDraggingCommand takes Syncfusion's ItemDraggingEventArgs as its
        /// parameter.
        /// </summary>
        [RelayCommand]
        private void QueueDragging(ItemDraggingEventArgs args)
        {
        }

        [RelayCommand]
        private async Task DraftPlayerFromQueue(QueuedPlayerForMobile queuedPlayer)
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task RemovePlayerFromQueue(QueuedPlayerForMobile queuedPlayer)
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task ShowPlayerCardForQueuedPlayer(QueuedPlayerForMobile queuedPlayer)
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private void ShowPicks()
        {
        }

        [RelayCommand]
        private void ShowBoard()
        {
        }

        [RelayCommand]
        private void ShowChat()
        {
        }

        [RelayCommand]
        private async Task InsertChatMessage()
        {
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task AppearingAsync()
        {
            // This method is called multiple times on Android.
            if (!pageAppearing)
            {
                // The flag is set before any other work, so a repeated call that arrives while the
                // page is already marked as appearing falls through to the final await and does
                // nothing.
                pageAppearing = true;

                // Assume no user activity since last timer run.
                userActivity = false;

                await Task.Delay(0);
                // Copies the image source from profileHeadshot into pictureHeadshot on each
                // appearance.
                pictureHeadshot.Source = profileHeadshot.Source;

                // Only create timer objects once for each type of timer
                if (draftStateRefreshTimer == null)
                    draftStateRefreshTimer = Application.Current.Dispatcher.CreateTimer();
                if (chatRefreshTimer == null)
                    chatRefreshTimer = Application.Current.Dispatcher.CreateTimer();
                if (checkDraftOrderTimer == null)
                    checkDraftOrderTimer = Application.Current.Dispatcher.CreateTimer();

                // Start timers running now if paused from a previous disappearing event
                if (timerFunctionsPaused)
                {
                    // These flags were left by DisappearingAsync. Clearing them lets tick handlers
                    // do work again and resets the record of whether a tick saw the stop request.
                    timerFunctionsPaused = false;
                    timerFunctionsStopped = false;
                    keepRunningTimerFunctions = true;

                    startTimerCounts();

                    // A fresh timer replaces the one reused from the previous appearance, so the
                    // handler attached below is the only one on this instance.
                    draftStateRefreshTimer = Application.Current.Dispatcher.CreateTimer();
                    draftStateRefreshTimer.Tick += (s, e) =>
                    {
                        // keepRunningTimerFunctions is read when the tick fires, not when the
                        // handler is attached. If the page disappeared in the meantime, the tick
                        // skips the refresh and records timerFunctionsStopped instead.
                        if (keepRunningTimerFunctions == true)
                            refreshDraftState();
                        if (keepRunningTimerFunctions == false)
                            timerFunctionsStopped = true;
                    };
                    // A 10-second, non-repeating interval: after Start the timer ticks once.
                    draftStateRefreshTimer.Interval = new TimeSpan(0, 0, 10);
                    draftStateRefreshTimer.IsRepeating = false;
                    draftStateRefreshTimer.Start();

                    chatRefreshTimer = Application.Current.Dispatcher.CreateTimer();
                    chatRefreshTimer.Tick += (s, e) =>
                    {
                        // Chat is only refreshed while PlayerViewMode is 5. Any other mode makes
                        // the tick a no-op, except for recording a stop.
                        if ((keepRunningTimerFunctions == true) && (PlayerViewMode == 5))
                            refreshChatMessages();
                        if (keepRunningTimerFunctions == false)
                            timerFunctionsStopped = true;
                    };
                    chatRefreshTimer.Interval = new TimeSpan(0, 0, 6);
                    chatRefreshTimer.IsRepeating = false;
                    chatRefreshTimer.Start();

                    checkDraftOrderTimer = Application.Current.Dispatcher.CreateTimer();
                    checkDraftOrderTimer.Tick += (s, e) =>
                    {
                        // The draft order check only runs while the draft is inactive, no draft
                        // order notification has been sent and the order has not been set. If any
                        // of these fails, the tick does nothing at all, including not setting
                        // timerFunctionsStopped.
                        if ((DraftRoomVM.DraftStateInfo.DraftCurrentState == DraftStateEnum.DRAFTINACTIVE) &&
                            (DraftRoomVM.DraftOrderNotificationSent == false) &&
                            (DraftOrderHasBeenSet == false))
                        {
                            if (keepRunningTimerFunctions == true)
                                checkIfDraftOrderSet();
                            if (keepRunningTimerFunctions == false)
                                timerFunctionsStopped = true;
                        }
                    };
                    // This TimeSpan overload takes days, hours, minutes, seconds and milliseconds,
                    // so timerIntervalMSecondsCheckDraftOrder is read as milliseconds; for
                    // example, 5000 gives a five-second interval.
                    checkDraftOrderTimer.Interval = new TimeSpan(0, 0, 0, 0, timerIntervalMSecondsCheckDraftOrder);
                    checkDraftOrderTimer.IsRepeating = false;
                    checkDraftOrderTimer.Start();
                }
                else
                {
                    // Reached on the first appearance or after Close, when timerFunctionsPaused is
                    // false. The timers are either kept from an earlier appearance or the ones
                    // just created above.
                    keepRunningTimerFunctions = true;
                    startTimerCounts();

                    // Uses the same tick logic as the paused branch, but the handler is attached
                    // with += to the existing timer object.
                    draftStateRefreshTimer.Tick += (s, e) =>
                    {
                        if (keepRunningTimerFunctions == true)
                            refreshDraftState();
                        if (keepRunningTimerFunctions == false)
                            timerFunctionsStopped = true;
                    };
                    draftStateRefreshTimer.Interval = new TimeSpan(0, 0, 10);
                    draftStateRefreshTimer.IsRepeating = false;
                    draftStateRefreshTimer.Start();

                    chatRefreshTimer.Tick += (s, e) =>
                    {
                        if ((keepRunningTimerFunctions == true) && (PlayerViewMode == 5))
                            refreshChatMessages();
                        if (keepRunningTimerFunctions == false)
                            timerFunctionsStopped = true;
                    };
                    chatRefreshTimer.Interval = new TimeSpan(0, 0, 6);
                    chatRefreshTimer.IsRepeating = false;
                    chatRefreshTimer.Start();

                    checkDraftOrderTimer.Tick += (s, e) =>
                    {
                        if ((DraftRoomVM.DraftStateInfo.DraftCurrentState == DraftStateEnum.DRAFTINACTIVE) &&
                            (DraftRoomVM.DraftOrderNotificationSent == false) &&
                            (DraftOrderHasBeenSet == false))
                        {
                            if (keepRunningTimerFunctions == true)
                                checkIfDraftOrderSet();
                            if (keepRunningTimerFunctions == false)
                                timerFunctionsStopped = true;
                        }
                    };
                    checkDraftOrderTimer.Interval = new TimeSpan(0, 0, 0, 0, timerIntervalMSecondsCheckDraftOrder);
                    checkDraftOrderTimer.IsRepeating = false;
                    checkDraftOrderTimer.Start();
                }
            }
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task DisappearingAsync()
        {
            // This method is called multiple times on Android.
            if (pageAppearing)
            {
                // Setting timerFunctionsPaused makes the next AppearingAsync take the branch that
                // recreates the timers. Clearing keepRunningTimerFunctions turns any pending tick
                // into a no-op.
                timerFunctionsPaused = true;
                keepRunningTimerFunctions = false;
                pageAppearing = false;

                // Check one last time if need to refresh everything.
                if (playerViewModels == null)
                {
                    // A null playerViewModels marks the page for full initialisation.
                    // LoadDataAsync then runs on the thread pool without being awaited, and is
                    // skipped while IsBusy is true.
                    initializePage = true;
                    playerListViewLoaded = false;
                    if (IsBusy == false)
                        Task.Run(async () => { await LoadDataAsync(); });
                }
                // stopTimerCounts is skipped when a tick has already run after the stop request
                // and set timerFunctionsStopped.
                if (timerFunctionsStopped != true)
                    stopTimerCounts();
            }
            await Task.Delay(0);
        }

        [RelayCommand]
        private async Task Close()
        {
            await Task.Delay(0);
            // Clearing all three flags means the next AppearingAsync takes the non-paused branch.
            keepRunningTimerFunctions = false;
            timerFunctionsPaused = false;
            timerFunctionsStopped = false;

            // A timer is stopped and discarded only while it is running. A one-shot timer that has
            // already ticked stays assigned and is reused by the next appearance.
            if (draftStateRefreshTimer != null)
                if (draftStateRefreshTimer.IsRunning)
                {
                    draftStateRefreshTimer.Stop();
                    draftStateRefreshTimer = null;
                }

            // The chat timer follows the same rule: it is nulled only if it was still running.
            if (chatRefreshTimer != null)
                if (chatRefreshTimer.IsRunning)
                {
                    chatRefreshTimer.Stop();
                    chatRefreshTimer = null;
                }

            // The same applies to the draft order timer, whose tick may have been a no-op if the
            // draft was not inactive.
            if (checkDraftOrderTimer != null)
                if (checkDraftOrderTimer.IsRunning)
                {
                    checkDraftOrderTimer.Stop();
                    checkDraftOrderTimer = null;
                }
        }
    }
}

/*
 * Polls the draft room on three System.Threading.Timer instances kept in SiteSettings: draft state
 * every second, chat every five seconds while PlayerViewMode is 5, and whether the draft order is
 * set every twenty seconds. StartTimersAsync resets the filtered player pool and creates the
 * timers. CancelTimersAsync clears keepRunningTimerFunctions and disposes them. RestartTimersAsync
 * recreates them only after timerFunctionsStopped has been set. Callbacks run on thread-pool
 * threads and discard the refresh tasks rather than awaiting them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Plugin.Maui.Audio;
using System.Runtime.CompilerServices;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(LTUID), nameof(LTUID))]
    public partial class DraftRoomPageViewModel : BaseViewModel
    {
        public enum SoundEffect
        {
            DraftStarted,
            UserIsOnTheClock,
            FifteenSecondsLeftForUsersPick
        }

        /// <summary>
        /// The draft room event types that applyDraftRoomEvents reads (EventTypeID).
        /// </summary>
        public enum DraftRoomEventType
        {
            Drafting = 1,
            ReActivating = 2
        }

        public async Task CancelTimersAsync()
        {
            try
            {
                // Clearing the flag makes any tick already queued skip its refresh, and setting
                // timerFunctionsStopped lets RestartTimersAsync build new timers later.
                keepRunningTimerFunctions = false;
                timerFunctionsStopped = true;

                // Each timer is null-checked so cancelling works before any timer has been
                // created.
                if (SiteSettings._refreshDraftStateTimer != null)
                    SiteSettings._refreshDraftStateTimer.Dispose();
                if (SiteSettings._refreshChatMessagesTimer != null)
                    SiteSettings._refreshChatMessagesTimer.Dispose();
                if (SiteSettings._refreshDraftOrderTimer != null)
                    SiteSettings._refreshDraftOrderTimer.Dispose();
            }
            catch (Exception ex)
            {
            }
        }

        public async void StartTimersAsync()
        {
            try
            {
                // A new collection is assigned before the timers start, so each start begins from
                // an empty pool that getFilteredPlayerPool then fills.
                FilteredPlayerPoolCollection = new ObservableRangeCollection<DraftRankedPlayerViewModel>();
                getFilteredPlayerPool();

                // A zero due time fires the first refresh at once. Because the returned task is
                // discarded, a refresh that takes longer than one second can overlap the next
                // tick.
                SiteSettings._refreshDraftStateTimer = new System.Threading.Timer((s) => {
                    if (keepRunningTimerFunctions)
                        _ = refreshDraftState();
                    if (!keepRunningTimerFunctions)
                        timerFunctionsStopped = true;
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(1));

                SiteSettings._refreshChatMessagesTimer = new System.Threading.Timer((s) => {
                    if (keepRunningTimerFunctions && PlayerViewMode == 5)
                        _ = refreshChatMessages();
                    if (!keepRunningTimerFunctions)
                        timerFunctionsStopped = true;
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(5));

                SiteSettings._refreshDraftOrderTimer = new System.Threading.Timer((s) => {
                    // Draft-order polling stops mattering once the draft leaves NotStarted, the
                    // order notification is sent, or the order is known to be set. Each tick
                    // returns early in any of these cases.
                    if (DraftRoomVM.DraftStateInfo.DraftCurrentState != (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.NotStarted || DraftRoomVM.DraftOrderNotificationSent || DraftOrderHasBeenSet)
                        return;
                    if (keepRunningTimerFunctions)
                        _ = checkIfDraftOrderSet();
                    if (!keepRunningTimerFunctions)
                        timerFunctionsStopped = true;
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(20));

                // This marks the timers as running, so RestartTimersAsync does nothing until a
                // cancel sets the flag again.
                timerFunctionsStopped = false;
            }
            catch (Exception ex)
            { }
        }

        public async void RestartTimersAsync()
        {
            try
            {
                // Without this guard, a second set of timers would replace the running ones and
                // poll in parallel.
                if (timerFunctionsStopped)
                {
                    SiteSettings._refreshDraftStateTimer = new System.Threading.Timer(async (s) => await refreshDraftState(), null, TimeSpan.Zero, TimeSpan.FromSeconds(1));
                    SiteSettings._refreshChatMessagesTimer = new System.Threading.Timer(async (s) => { if (PlayerViewMode == 5) await refreshChatMessages(); }, null, TimeSpan.Zero, TimeSpan.FromSeconds(5));
                    SiteSettings._refreshDraftOrderTimer = new System.Threading.Timer(async (s) => { if (DraftRoomVM.DraftStateInfo.DraftCurrentState != (int)DraftRoomPlayerOnePageViewModel.DraftCurrentState.NotStarted || DraftRoomVM.DraftOrderNotificationSent || DraftOrderHasBeenSet) return; await checkIfDraftOrderSet(); }, null, TimeSpan.Zero, TimeSpan.FromSeconds(20));
                    timerFunctionsStopped = false;
                }
            }
            catch (Exception ex)
            { }
        }
    }
}

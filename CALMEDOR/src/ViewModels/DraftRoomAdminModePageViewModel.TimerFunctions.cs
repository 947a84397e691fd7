/*
 * Polls draft data on three System.Threading.Timer instances kept on SiteSettings, so each
 * callback runs on a thread-pool thread. The draft state refreshes every second, chat every five
 * seconds, and the draft-order check every twenty seconds. Clearing keepRunningTimerFunctions
 * makes the next tick skip its work and set timerFunctionsStopped. resumeTimerFunctions reads that
 * flag to decide whether to build a new set of timers.
 */
using System;
using System.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using CALMEDOR.Communications;
using System.Net.Http.Json;
using System.Text.Json;
using System.Net.Http.Headers;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Controls.Shapes;
using FFImageLoading;
using System.Linq.Expressions;
using Humanizer;
using CALMEDOR.Services;
using Microsoft.Maui.Media;
using Microsoft.Maui.Controls.Internals;
using CommunityToolkit.Maui.Alerts;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(LeagueID), nameof(LeagueID))]
    public partial class DraftRoomAdminModePageViewModel : BaseViewModel
    {
        public enum SoundEffect
        {
            DraftStarted,
            UserIsOnTheClock,
            FifteenSecondsLeftForUsersPick
        }

        private async void startTimerFunctions()
        {
            try
            {
                // The filtered pool collection is rebuilt and filled before any timer starts.
                FilteredPlayerPoolCollection = new ObservableRangeCollection<DraftRankedPlayerViewModel>();
                getFilteredPlayerPool();
                // A due time of TimeSpan.Zero makes the first tick fire immediately, then once per
                // second.
                SiteSettings._refreshDraftStateTimer = new Timer(s =>
                {
                    if (keepRunningTimerFunctions)
                        refreshDraftState();

                    // The flag is checked again after the refresh, so a stop requested during the
                    // refresh is still recorded on this tick.
                    if (!keepRunningTimerFunctions)
                        timerFunctionsStopped = true;
                }, 
                null,
                TimeSpan.Zero,
                TimeSpan.FromSeconds(1)
                );

                SiteSettings._refreshChatMessagesTimer = new Timer(s =>
                {
                    // Chat is fetched only while the chat view mode is shown; in other modes the
                    // tick does nothing unless a stop was requested.
                    if ((keepRunningTimerFunctions) && (PlayerViewMode == (int)PlayerViewModeEnum.DraftChat))
                        refreshChatMessages();

                    if (!keepRunningTimerFunctions)
                        timerFunctionsStopped = true;
                },
                null,
                TimeSpan.Zero,
                TimeSpan.FromSeconds(5)
                );

                SiteSettings._refreshDraftOrderTimer = new Timer(s =>
                {
                    // The order check only runs while the draft state is 0 and no order
                    // notification or set order has been seen; otherwise the tick returns before
                    // even checking the stop flag.
                    if ((DraftRoomVM.DraftStateInfo.DraftCurrentState != 0) || DraftRoomVM.DraftOrderNotificationSent || DraftOrderHasBeenSet)
                        return;

                    if (keepRunningTimerFunctions)
                        checkIfDraftOrderSet();

                    if (!keepRunningTimerFunctions)
                        timerFunctionsStopped = true;
                },
                null,
                TimeSpan.Zero,
                TimeSpan.FromSeconds(20)
                );

                timerFunctionsStopped = false;
            }
            catch (Exception e)
            {
                
            }
        }

        private async void resumeTimerFunctions()
        {
            try
            {
                // If all three timers are still running, no second set is created.
                if (timerFunctionsStopped) //only run if not already running
                {
                    // These replacement timers call the refresh methods without the stop-flag,
                    // view-mode or draft-state guards that startTimerFunctions uses.
                    SiteSettings._refreshDraftStateTimer = new Timer(s => refreshDraftState(),null, TimeSpan.Zero, TimeSpan.FromSeconds(1));
                    SiteSettings._refreshChatMessagesTimer = new Timer(s => refreshChatMessages(),null, TimeSpan.Zero, TimeSpan.FromSeconds(5));
                    SiteSettings._refreshDraftOrderTimer = new Timer(s => checkIfDraftOrderSet(), null, TimeSpan.Zero, TimeSpan.FromSeconds(20));
                    timerFunctionsStopped = false;
                }
            }

            catch (Exception e)
            {
                return;
            }

        }
    }
}

/*
 * Runs a once-per-second countdown for the page's view model, lowering the pick timer by one each
 * second while the page is shown. The constructor starts the loop, disappearing cancels and clears
 * it, and appearing restarts it only when none is held, so the first appearance adds no second
 * loop.
 */
using System;
using CALMEDOR.Shared.Models;
using System.Threading;
using System.Threading.Tasks;
using CALMEDOR.CommonServices;
using CALMEDOR.Shared.CoreServices;
using CALMEDOR.Views.Popups;
using Humanizer;
using Plugin.GoogleAnalytics;
using Plugin.GoogleAnalytics.Abstractions;
using Plugin.StoreReview.Abstractions;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.Device;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomPage : ContentPage
    {
        /// <summary>
        /// Null means no loop is running; OnAppearing checks this before restarting.
        /// </summary>
        private CancellationTokenSource _timerCts;

        public DraftRoomPage()
        {
            BindingContext = new DraftRoomPageVM();
            InitializeComponent();


            StartTimer();
        }

        private void StartTimer()
        {
            // Kept local so this loop watches its own token even after the field is cleared or
            // replaced.
            var cts = new CancellationTokenSource();
            _timerCts = cts;
            Task.Run(async () =>
            {
                while (!cts.IsCancellationRequested)
                {
                    await PropagateTimerTick();
                    // Cancellation during the delay is swallowed, and the loop condition then ends
                    // the loop.
                    try { await Task.Delay(1000, cts.Token); } catch (TaskCanceledException) { }
                }
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_timerCts == null)
                StartTimer();
            var vm = (DraftRoomPageVM) BindingContext;

            vm.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _timerCts?.Cancel();
            _timerCts = null;
            var vm = (DraftRoomPageVM)BindingContext;

            vm.OnDisappearing();
        }

        private async Task PropagateTimerTick()
        {
            var context = BindingContext as DraftRoomPageVM;
                
            if (context == null)
                return;
                
            // Clamped at zero: 0 gives Math.Max(0.0, -1) = 0, so the count never goes negative.
            context.PickTimerSecondsRemaining = (int) Math.Max(0.0, context.PickTimerSecondsRemaining - 1);
        }
    }
}

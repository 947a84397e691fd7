/*
 * Rotates the carousel one position every 15 seconds while the page is shown, using a repeating
 * timer that reads the banner count from the bound view model; two flags let the timer stop itself
 * after the page disappears and keep a reappearing page from starting a second timer.
 */
using CALMEDOR.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTeamsPage : ContentPage
    {
        /// <summary>
        /// Returned by the timer callback, so clearing it ends the timer at its next tick.
        /// </summary>
        bool keepRunningTimerFunctions = true;
        /// <summary>
        /// True until a timer starts and again once it stops, so OnAppearing only starts a timer
        /// when none is running.
        /// </summary>
        bool carouselTimerStopped = true;
        public MyTeamsPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {

            }
        }

        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            keepRunningTimerFunctions = true;

            if (carouselTimerStopped)
            {
                Device.StartTimer(new TimeSpan(0, 0, 15), () =>
                {
                    // do something every 15 seconds
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // interact with UI elements

                        if (keepRunningTimerFunctions)
                        {
                            MyTeamsViewModel viewModel = (MyTeamsViewModel)this.BindingContext;

                            // Modulo wraps around, e.g. with 3 banners position 2 becomes 0; the
                            // count check avoids dividing by zero.
                            if(viewModel.BannerItems.Count > 0)
                                this.MainCarouselView.Position = (this.MainCarouselView.Position + 1) % viewModel.BannerItems.Count;
                        }
                    });

                    if (!keepRunningTimerFunctions)
                    {
                        carouselTimerStopped = true;
                    }

                    return keepRunningTimerFunctions; // True = Repeat again, False = Stop the timer
                });

                carouselTimerStopped = false;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            keepRunningTimerFunctions = false;
        }
    }
}

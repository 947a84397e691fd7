/*
 * Shows a page bound to an injected view model, with a banner carousel that advances by itself.
 * The constructor sets the binding context, builds the layout and runs the view model's appearing
 * command once. While the page is visible, a 15-second dispatcher timer moves the carousel forward
 * on the main thread and wraps back to the first banner.
 */
using System;
using CALMEDOR.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace CALMEDOR.Pages;

public partial class MyTeamsPage : ContentPage
{
    private IDispatcherTimer _carouselTimer;

    private CarouselView MainCarouselView;

    public MyTeamsPage(MyTeamsPageViewModel myTeamsPageViewModel)
    {
        try
        {
            InitializeComponent();
            BindingContext = myTeamsPageViewModel;
            BuildLayout();

            (BindingContext as MyTeamsPageViewModel)?.AppearingCommand.Execute(null);
        }
        catch (Exception ex)
        {

        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        if (Application.Current != null)
        {
            _carouselTimer = Application.Current.Dispatcher.CreateTimer();
            _carouselTimer.Interval = TimeSpan.FromSeconds(15);
            _carouselTimer.Tick += (s, e) => ScrollToNextBannerAd();
            _carouselTimer.Start();
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // The timer exists only if OnAppearing found an application, so it is checked before
        // stopping.
        if (_carouselTimer != null)
        {
            _carouselTimer.Stop();
        }
    }

    private void ScrollToNextBannerAd()
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            try
            {
                var viewModel = (MyTeamsPageViewModel)BindingContext;
                int adCount = viewModel.BannerAds.Count;

                // If there are no ads, the position stays as it is.
                if (adCount > 0)
                {
                    // With three ads, the position goes 0, 1, 2 and then wraps from 2 back to 0.
                    if (MainCarouselView.Position < adCount - 1)
                    {
                        MainCarouselView.Position++;
                    }
                    else
                    {
                        MainCarouselView.Position = 0;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        });
    }

    private void CarouselView_BindingContextChanged(object sender, EventArgs e)
    {
    }
}

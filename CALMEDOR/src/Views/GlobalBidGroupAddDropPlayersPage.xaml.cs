/*
 * Drives a Xamarin.Forms page through its GlobalBidGroupAddDropPlayersViewModel binding context.
 * On appearing it shows the busy grid, awaits the view model's setup, then on the main thread
 * clears IsBusy and, unless bidding is disabled, either shows the user's leagues or resets drop
 * players and filters by WR. The back button is routed to the view model's return command. Errors
 * in construction and setup are only written to debug output.
 */
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
    {
        public GlobalBidGroupAddDropPlayersPage()
        {
            try
            {
                // A failure here is only logged, so the page is still created.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"Error in initialize component: {ex.Message}");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (BindingContext is GlobalBidGroupAddDropPlayersViewModel globalBidGroupAddDropPlayersViewModel)
            {
                globalBidGroupAddDropPlayersViewModel.ReturnToBidGroupsLandingCommand.Execute(null);
                return true;
            }

            // Returning true stops the default back navigation, so the command handles leaving the
            // page; without a matching view model the default back navigation runs.
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// The handler is async void, so the try/catch below is the only place its setup errors are
        /// handled.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (BindingContext is GlobalBidGroupAddDropPlayersViewModel globalBidGroupAddDropPlayersViewModel)
            {
                try
                {
                    globalBidGroupAddDropPlayersViewModel.BusyGridIsVisible = true;

                    await globalBidGroupAddDropPlayersViewModel.SetupViewModel();

                    // Both posted actions run later on the main thread, so the finally block may
                    // already have reset the busy flags when they run.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (ActivityIndicator.BindingContext is GlobalBidGroupAddDropPlayersViewModel globalBidGroupAddDropPlayersViewModel)
                        {
                            globalBidGroupAddDropPlayersViewModel.IsBusy = false;
                        }
                    });

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Returning here skips the busy-grid reset below; the finally block clears
                        // it instead.
                        if (globalBidGroupAddDropPlayersViewModel.BiddingDisabled)
                            return;

                        if (globalBidGroupAddDropPlayersViewModel.ShowRosteredPlayers)
                        {
                            globalBidGroupAddDropPlayersViewModel.StepNumber = "";
                            globalBidGroupAddDropPlayersViewModel.ShowYourLeaguesCommand.Execute(null);

                        }
                        else
                        {
                            if (globalBidGroupAddDropPlayersViewModel.CurrentGlobalBidGroup is not null)
                            {
                                // Target-typed new() replaces the drop list with an empty one of
                                // the property's type, discarding earlier drop choices.
                                globalBidGroupAddDropPlayersViewModel.CurrentGlobalBidGroup.GlobalBidGroupDropPlayers = new();
                            }

                            globalBidGroupAddDropPlayersViewModel.FilterByWRCommand.Execute(null);
                        }

                        if (ActivityIndicator.BindingContext is GlobalBidGroupAddDropPlayersViewModel busyGridViewModel)
                        {
                            busyGridViewModel.BusyGridIsVisible = false;
                        }
                    });
                }
                catch (Exception ex)
                {
                    Debug.WriteLine($"Error in OnAppearing: {ex.Message}");
                }
                finally
                {
                    // Runs whether setup succeeded or threw, so the busy indicators never stay on
                    // after an error.
                    globalBidGroupAddDropPlayersViewModel.IsBusy = false;
                    globalBidGroupAddDropPlayersViewModel.BusyGridIsVisible = false;
                }
            }
        }
    }
}

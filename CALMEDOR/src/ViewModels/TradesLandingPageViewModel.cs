/*
 * Loads trade offerings into Offerings as soon as the view model is created, with IsBusy set to
 * true for the whole load. The service call runs on a thread-pool thread behind a shared mutex.
 * New items are added to the collection on the UI dispatcher. If the result is missing or
 * unsuccessful, an error popup is shown instead.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Services;
using CALMEDOR.Communications;
using CommunityToolkit.Mvvm.Input;
using System.Net.Http;
using CALMEDOR.Common;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using System.Linq;
using Newtonsoft.Json;

namespace CALMEDOR.ViewModels
{
    public partial class TradesLandingPageViewModel : BaseViewModel
    {
        public TradesLandingPageViewModel()
        {
            Offerings = new ObservableCollection<TradeOfferingViewModel>();

            // The constructor starts the load but does not wait for it, so Offerings is created
            // first and is already there when items arrive.
            _ = InitializeViewModel();
        }

        private async Task InitializeViewModel()
        {
            IsBusy = true;

            try
            {
                await Task.Run(() => FetchTradeOfferings());
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task FetchTradeOfferings()
        {
            CollectionResponse<TradeOfferingViewModel> offeringsResult = await Task.Run(() =>
            {
                // WaitOne blocks, and a Mutex must be released by the thread that acquired it, so
                // the service call is waited on synchronously inside this one task.
                mutexTradesOfferings.WaitOne();
                try
                {
                    return nflFantasyProphetService.FetchTradeOfferingsAsync().GetAwaiter().GetResult();
                }
                finally
                {
                    mutexTradesOfferings.ReleaseMutex();
                }
            });

            // A successful result with a null or empty collection adds nothing and shows no popup.
            if (offeringsResult != null && offeringsResult.IsSuccessful == true)
            {
                if(offeringsResult.Collection?.Any() == true)
                {
                    // Items are added on the dispatcher so the bound list gets its change
                    // notifications on the UI thread.
                    await Application.Current.Dispatcher.DispatchAsync(() => offeringsResult.Collection.ForEach(o => Offerings.Add(o)));
                }
            }
            else
            {
                // The popup falls back to the unknown-error text when the result or its Message is
                // null.
                await ErrorDisplayPopupPage.DisplayErrorPopupPage(
                    ERROR_POPUP_TITLE,
                    offeringsResult?.Message ?? UNKNOWN_ERROR_OCCURRED,
                    Application.Current.RequestedTheme.ToString());
            }
        }

        /// <summary>
        /// RelayCommand generates ShowPlayerCardCommand, the command that the player item template
        /// binds to.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCard(RosteredPlayerForTradeViewModel player)
        {
            // noop
        }

        private readonly static string ERROR_POPUP_TITLE = "Trade Offerings Fetching Error";

        private readonly static string UNKNOWN_ERROR_OCCURRED = "An unknown error occurred";
    }
}

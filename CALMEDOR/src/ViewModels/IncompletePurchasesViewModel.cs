/*
 * Backs a page that lists the user's incomplete purchases and account balance. When the page
 * appears, it records whether internet access exists, subscribes to connectivity changes and
 * reloads the data. When the page disappears, it removes that subscription, so Appearing and
 * Disappearing must stay paired. Refresh fetches one combined model from the web API service,
 * keeps it in MyTeamsViewModelModel, and copies the model's balance and purchase list into bound
 * properties. Paying a remaining balance checks funds against that stored model, opens a
 * completion popup for the purchase, and refreshes again when the popup reports success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using MvvmHelpers;
using MvvmHelpers.Commands;
using CALMEDOR.Views;
using CALMEDOR.Services;
using CALMEDOR.ViewModelModels;
using CALMEDOR.Shared.Models;

using Rg.Plugins.Popup.Extensions;

namespace CALMEDOR.ViewModels
{
    public class IncompletePurchasesViewModel : ViewModelBase
    {
        private string accountBalance;

        /// <summary>
        /// Holds the last model returned by Refresh. PayRemainingBalanceForIncompletePurchase reads
        /// its AccountBalance, so the funds check is only as current as the latest Refresh.
        /// </summary>
        private MyTeamsVMModel MyTeamsViewModelModel;


        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set { SetProperty(ref networkConnectionFound, value); }

        }
        public string AccountBalance
        {
            get { return accountBalance; }
            set { SetProperty(ref accountBalance, value); }
        }

        public ObservableRangeCollection<IncompletePurchase> IncompletePurchases { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand AddFundsCommand { get; }
        public AsyncCommand<IncompletePurchase> PayRemainingBalanceForIncompletePurchaseCommand { get; }

        private bool networkConnectionFound = true;

        public IncompletePurchasesViewModel()
        {
            Title = "Incomplete Purchases";

            IncompletePurchases = new ObservableRangeCollection<IncompletePurchase>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);

            BackCommand = new AsyncCommand(Back);
            AddFundsCommand = new AsyncCommand(AddFunds);
            PayRemainingBalanceForIncompletePurchaseCommand = new AsyncCommand<IncompletePurchase>(PayRemainingBalanceForIncompletePurchase);
        }

        

        private async Task Appearing()
        {
            // Writes the backing field rather than the property, so no change notification is
            // raised here; the value only gates Refresh and AddFunds.
            networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            // A placeholder shown until Refresh replaces it. If Refresh returns early for lack of
            // network, the balance stays at "$0.00".
            AccountBalance = "$0.00";
            await Refresh();
        }
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
                networkConnectionFound = true;
            else
                networkConnectionFound = false;
        }

        private async Task Refresh()
        {
            if (!networkConnectionFound)
                return;
            MyTeamsViewModelForMobile myTeamsViewModel = await CALMEDORWebAPIService.GetMyTeamsVM(new MyTeamsInputModel(App.sessionID));
            MyTeamsViewModelModel = new MyTeamsVMModel(myTeamsViewModel);

            // C0 formats the balance as currency with no decimal places in the current culture, so
            // 12.75 becomes "$13" under a US culture.
            AccountBalance = MyTeamsViewModelModel.AccountBalance.ToString("C0");

            // Clearing first and then adding the whole range replaces the list, so repeated
            // appearances do not append duplicate rows.
            IncompletePurchases.Clear();
            IncompletePurchases.AddRange(MyTeamsViewModelModel.IncompletePurchases, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
            IsBusy = false;
        }

        private async Task PayRemainingBalanceForIncompletePurchase(IncompletePurchase incompletePurchase)
        {
            if (incompletePurchase == null)
                return;

            // Payment is blocked only when the balance is below a non-zero remaining amount. With
            // a balance of 50 and a remaining amount of 80, the alert shows and the method
            // returns. With a remaining amount of 0, the popup opens regardless of the balance.
            if (MyTeamsViewModelModel.AccountBalance < incompletePurchase.RemainingBalance && incompletePurchase.RemainingBalance != 0)
            {
                string msg = $"You have insufficient funds in your account to pay the remaining balance of {incompletePurchase.RemainingBalance.ToString("C2")}." +
                    " Click your account balance at the top right to top up your account.";
                await Application.Current.MainPage.DisplayAlert("Insufficient Funds", msg, "OK");
                return;
            }

            var modalPage = new CompletePurchasePopup();
            var viewModel = new CompletePurchasePopupViewModel();
            viewModel.PurchaseID = incompletePurchase.PurchaseID;
            modalPage.BindingContext = viewModel;

            await App.Current.MainPage.Navigation.PushPopupAsync(modalPage);
            // PopupClosedTask completes when the popup closes, and its bool decides whether the
            // data is reloaded. An unsuccessful close leaves the list and balance as they were.
            bool success = await modalPage.PopupClosedTask;
            if (success)
            {
                await Refresh();
            }
        }
        private async Task AddFunds()
        {
            if (!networkConnectionFound)
                return;

            string AddFundsPage = "AddFundsPage";
            await Shell.Current.GoToAsync(AddFundsPage);
        }

        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }
    }
}

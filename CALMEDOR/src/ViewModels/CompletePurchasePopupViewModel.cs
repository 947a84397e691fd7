/*
 * Backs a popup that shows one incomplete purchase and lets the user pay its remaining balance.
 * PurchaseID must be set first. The appearing command sends it with the session ID to the web
 * service and fills the purchase and its line items. The complete command sends the same pair to
 * the payment call, shows the result and closes the popup only on success.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class CompletePurchasePopupViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        public int purchaseID;

        [ObservableProperty]
        public IncompletePurchase incompletePurchaseInstance;

        [ObservableProperty]
        public string paymentSuccessful;

        [ObservableProperty]
        private ObservableCollection<CALMEDORPurchaseLineItem> purchaseLineItems = new ObservableCollection<CALMEDORPurchaseLineItem>();

        public CompletePurchasePopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task AppearingAsync()
        {
            // Any result code other than 1 leaves the earlier fields unchanged.
            IncompletePurchaseInputModel model = new IncompletePurchaseInputModel(SiteSettings.SessionID, PurchaseID);
            ResponseModel res = await calmedorWebService.GetIncompletePurchaseVM(model);

            if (res.ResultCode == 1)
            {
                // Data is cast to JsonElement, so a reply holding another type throws here.
                IncompletePurchase incompletePurchase = JsonSerializer.Deserialize<IncompletePurchase>((JsonElement)res.Data);
                IncompletePurchaseInstance = incompletePurchase;
                // A new collection replaces the old one, raising one change notification for the
                // whole list.
                PurchaseLineItems = new ObservableCollection<CALMEDORPurchaseLineItem>(incompletePurchase.LineItems);
            }
        }

        [RelayCommand]
        private async Task CompletePurchase()
        {
            IncompletePurchaseInputModel model = new IncompletePurchaseInputModel(SiteSettings.SessionID, PurchaseID);
            ResponseModel res = await calmedorWebService.PayRemainingBalanceForIncompletePurchase(model);
            if (res.ResultCode == 1)
            {
                // Set before the popup closes, so it reads "true" after a paid balance.
                PaymentSuccessful = "true";
                await App.Current.Windows[0].Page.DisplayAlert("Payment Successful", res.Message, "OK");
                await Mopups.Services.MopupService.Instance.PopAsync();
            }
            else
            {
                // On failure the popup stays open for a retry or Close.
                await App.Current.Windows[0].Page.DisplayAlert("Payment Failed", res.Message, "OK");
            }
        }

        [RelayCommand]
        private async Task Close()
        {
            await Mopups.Services.MopupService.Instance.PopAsync();
        }
    }
}

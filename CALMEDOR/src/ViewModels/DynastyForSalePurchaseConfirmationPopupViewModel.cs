/*
 * Backs a confirmation popup for buying a dynasty team that is listed for sale. When the popup
 * appears, it fetches sale details from the web service for the current site user and TeamForSale.
 * It then sets AllowPurchase and the text in PurchaseDetailLine1. Close and ConfirmPurchase record
 * the outcome in PopupAction as "cancelled" or "confirmed" and then dismiss the popup through
 * MopupService.
 */
using CALMEDOR.Communications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class DynastyForSalePurchaseConfirmationPopupViewModel : BaseViewModel
    {
        readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        bool allowPurchase;

        /// <summary>
        /// Must be assigned before Appearing runs, which reads its ID and SalePrice.
        /// </summary>
        public DynastyTeamForSaleMobile TeamForSale;

        [ObservableProperty]
        DynastyTeamForSaleInfoVM teamForSaleInfoVM;

        /// <summary>
        /// Starts as "cancelled", so dismissing the popup without confirming reads as a
        /// cancellation.
        /// </summary>
        [ObservableProperty]
        string popupAction = "cancelled";   // action to be taken based on the selection in the popup

        [ObservableProperty]
        string purchaseDetailLine1 = string.Empty;

        public DynastyForSalePurchaseConfirmationPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task Appearing()
        {
            // Any exception here is caught and ignored, leaving AllowPurchase false and
            // PurchaseDetailLine1 empty unless an earlier run set them.
            try
            {
                DynastyForSaleInputModel dynastyForSaleInputModel = new DynastyForSaleInputModel(SiteSettings.SiteUserID, TeamForSale.DynastyTeamForSaleID);
                TeamForSaleInfoVM = await this.calmedorWebService.GetDynastyTeamForSaleInfoVM(dynastyForSaleInputModel);

                if (TeamForSaleInfoVM.UserAllowedToOwnTeam)
                {
                    AllowPurchase = true;
                    string line1 = string.Empty;
                    // For example, a SalePrice of 1500 with a DepositAmount of 250 gives "...for
                    // $1,500 plus $250 deposit." under a US-dollar culture.
                    line1 = $"Clicking the Confirm button below will send you to a confirmation page to complete the purchase for this dynasty team for {TeamForSale.SalePrice:C0}";

                    if (TeamForSaleInfoVM.DepositAmount > 0)
                    {
                        line1 += $" plus ${TeamForSaleInfoVM.DepositAmount.ToString()} deposit";
                    }
                    line1 += ".";
                    PurchaseDetailLine1 = line1;
                }
                else
                {
                    AllowPurchase = false;
                    PurchaseDetailLine1 = TeamForSaleInfoVM.UserAllowedToOwnTeamInfoMessage;
                }


            }
            catch (Exception)
            {
            }
        }

        [RelayCommand]
        private async Task Close()
        {
            this.PopupAction = "cancelled";
            await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        private async Task ConfirmPurchase()
        {
            // When the user is not allowed to own the team, nothing happens and the popup stays
            // open.
            if (TeamForSaleInfoVM.UserAllowedToOwnTeam)
            {
                this.PopupAction = "confirmed";
                await MopupService.Instance.PopAsync(true);
            }
        }
    }
}

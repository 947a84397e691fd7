/*
 * Backs a popup where the user changes the asking price of a team already listed for sale. The
 * Appearing command must run first, after TeamInfo is set, because it captures the current price
 * and derives the cap from it. The confirm command validates the entered text against that cap and
 * sends the new price to the web service. On success it sets TeamStateChanged and closes the popup
 * through Mopups.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    public partial class DynastyFSBOTeamActionsPopupViewModel : ObservableObject
    {
        /// <summary>
        /// Must be assigned before Appearing runs, because Appearing reads its SalePrice with no
        /// null check.
        /// </summary>
        [ObservableProperty]
        private DynastyTeamRenewalInfo teamInfo;

        /// <summary>
        /// Set to true only after the service accepts a new price, so whoever opened the popup can
        /// tell that the listing changed.
        /// </summary>
        [ObservableProperty]
        private bool teamStateChanged;

        [ObservableProperty]
        private bool showValidationMessage;

        [ObservableProperty]
        private string maxListingPriceMessage;

        [ObservableProperty]
        private string validationMessage;

        [ObservableProperty]
        private string updatedSalePrice;

        /// <summary>
        /// Captured once in Appearing, so later edits to the text box never move the cap.
        /// </summary>
        private int originalSalePrice;

        private readonly IFFPCWebService calmedorWebService;

        public DynastyFSBOTeamActionsPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task Appearing()
        {
            originalSalePrice = TeamInfo.SalePrice;
            UpdatedSalePrice = TeamInfo.SalePrice.ToString();

            // Worked example: a price of 1005 gives 904.5, which rounds up to 905. A price of 1
            // gives 0.9, which rounds to 1. A price of 0 gives a cap of 0, so no entry can pass.
            int maxListingPrice = (int)Math.Round(originalSalePrice * .9, 0, MidpointRounding.AwayFromZero);
            MaxListingPriceMessage = $"The listing price must be between $1 and ${maxListingPrice} (90% of last listing price).";
        }

        [RelayCommand]
        private async Task ConfirmListTeamForSale()
        {
            // Clears any message left over from an earlier attempt before validation runs again.
            ShowValidationMessage = false;

            if (ValidateSalePrice() == false)
            {
                ShowValidationMessage = true;
                return;
            }

            // The same message field doubles as a progress notice while the web call is pending.
            ValidationMessage = "Team infomation updating. Please wait ...";
            ShowValidationMessage = true;

            DynastyRenewalsInputModel model = new DynastyRenewalsInputModel(SiteSettings.SessionID);
            model.DynastyTeamForSaleID = TeamInfo.DynastyTeamForSaleID;
            // Validation has already parsed this text as an int, so the conversion here sees a
            // valid number.
            model.SalePrice = Convert.ToInt32(UpdatedSalePrice);

            ResponseModel localResult = await calmedorWebService.UpdateDynastyTeamForSalePrice(model);

            // Only a ResultCode of 1 counts as success. Any other code shows the failure alert and
            // leaves the popup open so the user can try again.
            if (localResult.ResultCode == 1)
            { 
                ValidationMessage = string.Empty;
                ShowValidationMessage = false;

                TeamStateChanged = true;

                // The alert is awaited, so the popup closes only after the user dismisses it.
                await Application.Current.Windows[0].Page.DisplayAlert("Update Sale Price", "Price update successful", "OK");
                await MopupService.Instance.PopAsync();
            }
            else
            { 
                ValidationMessage = string.Empty;
                ShowValidationMessage = false;
                await Application.Current.Windows[0].Page.DisplayAlert("Update Sale Price", "Price could not be updated. Please contact CALMEDOR support", "OK");
            }
        }

        [RelayCommand]
        private async Task Close()
        {
            await MopupService.Instance.PopAsync();
        }

        private bool ValidateSalePrice()
        {
            ValidationMessage = string.Empty;

            int minPrice = 1;
            int maxPrice = (int)Math.Round(originalSalePrice * .9, 0, MidpointRounding.AwayFromZero);
            int salePrice = 0;

            // TryParse rejects decimal text such as "12.5", empty or null text, and values outside
            // the int range, and all of these fall to the else branch.
            if (Int32.TryParse(UpdatedSalePrice, out salePrice))
            {
                if (salePrice % 1 != 0 )
                { 
                    ValidationMessage = "Sale Price must be a whole number";
                    return false;
                } 

                // Both bounds are inclusive, so 1 and the cap itself are accepted.
                if (salePrice < minPrice || salePrice > maxPrice)
                {
                    ValidationMessage = $"Sale Price must be between ${minPrice} and ${maxPrice}";
                    return false;
                }
            }
            else
            {
                ValidationMessage = $"Sale Price must be a whole number between ${minPrice} and ${maxPrice}";
                return false;
            }

            return true;
        }
    }
}

/*
 * Drives the page where a user completes the purchase of a dynasty team listed for sale. Appearing
 * runs Refresh, which checks the device location with the web API, validates the purchase request
 * ID, then loads the account balance and the request details. Either check failing ends Refresh
 * early and changes which sections the page shows. The promo commands replace PurchaseRequest with
 * the server's updated copy. CompletePurchase checks the balance that Refresh stored and the team
 * name before calling the server. The promo, complete and add-funds commands read PurchaseRequest,
 * so they rely on Refresh having loaded a valid request first.
 */
using DLToolkit.Forms.Controls;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using Newtonsoft.Json.Linq;
using Syncfusion.SfAutoComplete.XForms;
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell copies the route query parameter of the same name into
    /// DynastyForSalePurchaseRequestID; if the route does not supply it, the value stays 0, which
    /// Refresh reports as an invalid request.
    /// </summary>
    [QueryProperty(nameof(DynastyForSalePurchaseRequestID), nameof(DynastyForSalePurchaseRequestID))]
    public class DynastyForSalePurchaseViewModel : ViewModelBase
    {
        public int DynastyForSalePurchaseRequestID { get; set; }
        /// <summary>
        /// Written by GetGeolocationInfo and read right afterwards by Refresh for the server-side
        /// jurisdiction check.
        /// </summary>
        Location geoLocationInfo;
        private string statusMessages = string.Empty;
        DynastyTeamForSalePurchaseRequest purchaseRequest;
        public DynastyTeamForSalePurchaseRequest PurchaseRequest { get => purchaseRequest; set => SetProperty(ref purchaseRequest, value); }
        bool showLocationNotAvilableMessageOnly;
        bool showCompletePurchaseForm;
        bool showStatusMessages;
        bool showTimeoutWarningMessage;
        bool showPurchaseDetailsSection;
        /// <summary>
        /// Numeric balance that Refresh sets only for a valid request; CompletePurchase and
        /// AddFunds compare prices against it, while AccountBalance holds its display text. It
        /// stays 0 until Refresh loads it.
        /// </summary>
        decimal accountBalanceDecimal;
        public bool ShowLocationNotAvilableMessageOnly { get => showLocationNotAvilableMessageOnly; set => SetProperty(ref showLocationNotAvilableMessageOnly, value); }
        public bool ShowCompletePurchaseForm { get => showCompletePurchaseForm; set => SetProperty(ref showCompletePurchaseForm, value); }
        public string StatusMessages { get => statusMessages; set => SetProperty(ref statusMessages, value); }
        public bool ShowStatusMessages { get => showStatusMessages; set => SetProperty(ref showStatusMessages, value); }
        public bool ShowTimeoutWarningMessage { get => showTimeoutWarningMessage; set => SetProperty(ref showTimeoutWarningMessage, value); }
        public bool ShowPurchaseDetailsSection { get => showPurchaseDetailsSection; set => SetProperty(ref showPurchaseDetailsSection, value); }
        string accountBalance = string.Empty;
        public string AccountBalance { get => accountBalance; set => SetProperty(ref accountBalance, value); }
        string teamName = string.Empty;
        public string TeamName { get => teamName; set => SetProperty(ref teamName, value); }
        string manualEntryPromoCode = string.Empty;
        public string ManualEntryPromoCode { get => manualEntryPromoCode; set => SetProperty(ref manualEntryPromoCode, value); }
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand ApplyPromoCodeCommand { get; }
        public AsyncCommand RemovePromoCodeCommand { get; }
        public AsyncCommand CompletePurchaseCommand { get; }
        public AsyncCommand CancelPurchaseCommand { get; }
        public AsyncCommand AddFundsCommand { get; }
        public DynastyForSalePurchaseViewModel()
        {
            Title = "Dynasty Team Purchase";
            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            RefreshCommand = new AsyncCommand(Refresh);
            ApplyPromoCodeCommand = new AsyncCommand(ApplyPromoCode);
            RemovePromoCodeCommand = new AsyncCommand(RemovePromoCode);
            CompletePurchaseCommand = new AsyncCommand(CompletePurchase);
            CancelPurchaseCommand = new AsyncCommand(CancelPurchase);
            AddFundsCommand = new AsyncCommand(AddFunds);
        }

        async Task Appearing()
        {
            await Refresh();
        }
        /// <summary>
        /// Leaving goes through the cancel confirmation, so the request is cancelled on the server
        /// before navigating away; if the user answers No or the cancel fails, the page stays open.
        /// </summary>
        async Task Back()
        {
            await CancelPurchase();
            return;
        }
        async Task Refresh()
        {
            //check if users location is allowed to depositfund
            var hasLocationData = await GetGeolocationInfo();

            // GetGeolocationInfo returns true even when both location calls produced null, so a
            // null location still has to be handled here.
            if (hasLocationData)
            {
                if (geoLocationInfo == null)
                {
                    var resultMessage = "CALMEDOR are unable to detect your location. " +
                    "You will be unable to make a deposit or register for a league until we are able to detect " +
                    "that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                    await Application.Current.MainPage.DisplayAlert("Location not detected", resultMessage, "OK");
                    ShowLocationNotAvilableMessageOnly = true;
                    return;
                }
                //location determined...continue
                var resultModel = await CALMEDORWebAPIService.GeolocationCheck(new GeolocationCheckInputModel(App.sessionID, geoLocationInfo.Longitude, geoLocationInfo.Latitude));

                // When the server rejects the location, the alert is shown and the page navigates
                // back one level.
                if (!resultModel.Status)
                {
                    await Application.Current.MainPage.DisplayAlert("Geolocation Check Failed", resultModel.Message, "Ok");
                    await Shell.Current.GoToAsync("..");
                    return;
                }

            }
            else
            {
                // GetGeolocationInfo has already shown its alert, so only the location-only
                // message flag is set here.
                ShowLocationNotAvilableMessageOnly = true;
                return;
            }

            #region Check Request Validity
            bool validRequest = false;
            string invalidRequestMessage = string.Empty;

            if (DynastyForSalePurchaseRequestID == 0)
            {
                invalidRequestMessage = "There is insufficient information to find the purchase request you are trying to complete. Please contact CALMEDOR.";

            }
            else
            {
                var _result = await CALMEDORWebAPIService.ValidateDynastyTeamForSalePurchaseRequest(new DynastyForSaleInputModel(DynastyForSalePurchaseRequestID));
                if (_result.Status)
                {
                    // Codes 100 to 106 each mark the request invalid, with 105 and 106 sharing one
                    // message. Any other code, including 0, counts as valid.
                    switch (_result.ResultCode)
                    {
                        case 100:
                            invalidRequestMessage = "A purchase request cannot be found matching the information provided. Please contact CALMEDOR.";
                            break;
                        case 101:
                            invalidRequestMessage = "This team is no longer owned by the original owner who listed it for sale. Please contact CALMEDOR.";
                            break;
                        case 102:
                            invalidRequestMessage = "This purchase request has expired and has been relisted for sale on the Dynasty for Sale page.";
                            break;
                        case 103:
                            invalidRequestMessage = "This purchase request has been cancelled. Please contact CALMEDOR. [103]";
                            break;
                        case 104:
                            invalidRequestMessage = "This purchase request has been cancelled. Please contact CALMEDOR. [104]";
                            break;
                        case 105:
                        case 106:
                            invalidRequestMessage = "You are unable to complete this purchase as you already own a team in this league.";
                            break;
                        default:
                            validRequest = true;
                            break;
                    }
                }
                else
                {
                    // When the call itself fails, the server's message is shown in place of a
                    // code-specific one.
                    invalidRequestMessage = _result.Message;
                }
            }
            #endregion


            if (validRequest)
            {
                //get account balance
                var responseModel = await CALMEDORWebAPIService.GetUserAccountBalance(new AddFundsInputModel(App.sessionID));
                // The balance arrives as untyped Data and is converted to decimal; a null Data
                // gives 0.
                accountBalanceDecimal = Convert.ToDecimal(responseModel.Data);
                // "C2" formats with the current culture's currency format, e.g. 12.5 becomes
                // "$12.50" under en-US.
                AccountBalance = accountBalanceDecimal.ToString("C2");
                await GetPurchaseRequest();
            }
            else
            {
                // For an invalid request the form is shown with only the status message; the
                // purchase details section stays hidden.
                ShowTimeoutWarningMessage = false;
                StatusMessages = invalidRequestMessage;
                ShowStatusMessages = true;
                ShowCompletePurchaseForm = true;
                return;
            }
            // Reached only for a valid request, after the balance and the request details have
            // loaded.
            ShowCompletePurchaseForm = true;
            ShowTimeoutWarningMessage = true;
            ShowPurchaseDetailsSection = true;
        }
        async Task GetPurchaseRequest()
        {
            PurchaseRequest = await CALMEDORWebAPIService.GetDynastyTeamForSalePurchaseRequestDetails(new DynastyForSaleInputModel(DynastyForSalePurchaseRequestID));
        }
        async Task ApplyPromoCode()
        {
            // ManualEntryPromoCode starts as an empty string, but Trim would throw if a binding
            // ever set it to null.
            if (string.IsNullOrEmpty(ManualEntryPromoCode.Trim()))
            {
                DependencyService.Get<IMessage>().LongAlert("Enter promo code");
            }
            else
            {
                // LeagueID comes from the loaded request, so GetPurchaseRequest must already have
                // run.
                var _result = await CALMEDORWebAPIService.ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest(new DynastyForSaleInputModel(DynastyForSalePurchaseRequestID)
                {
                    SiteUserID = App.siteUserID,
                    LeagueID = purchaseRequest.LeagueID,
                    PromoCode = ManualEntryPromoCode.Trim()
                });
                // The code counts as applied only when Status is true and ResultCode is 1. Data
                // must then be a JSON object. If it converts to null, the current request is left
                // unchanged.
                if (_result.Status && _result.ResultCode == 1)
                {
                    var _dynastyTeamForSalePurchaseRequest = ((JObject)_result.Data).ToObject<DynastyTeamForSalePurchaseRequest>();
                    if (_dynastyTeamForSalePurchaseRequest != null)
                    {
                        PurchaseRequest = _dynastyTeamForSalePurchaseRequest;
                    }

                }
                else
                {
                    //inform user
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Apply Promo Code", _result.Message, "OK");
                }
            }
        }
        async Task RemovePromoCode()
        {
            // The server is called only when a code is currently applied. The request it returns
            // replaces the one shown, so prices fall back to their values without the promo.
            if (!string.IsNullOrEmpty(PurchaseRequest.PromoCode) )
            {
                PurchaseRequest = await CALMEDORWebAPIService.RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest(new DynastyForSaleInputModel(DynastyForSalePurchaseRequestID));
            }
            
        }
        async Task CompletePurchase()
        {
            ShowTimeoutWarningMessage = false;
            StatusMessages = string.Empty;
            ShowStatusMessages = false;
            //check if user has enough balance
            decimal salePriceWithDeposit = (decimal)(PurchaseRequest.SalePrice + PurchaseRequest.DepositAmount);

            // PromoCode must be non-null here because Trim is called on it.
            if(PurchaseRequest.PromoCode.Trim() != string.Empty)
            {
                salePriceWithDeposit = (decimal)(PurchaseRequest.PromoPrice + PurchaseRequest.DepositAmount);
            }


            // A total of 0 skips the balance check, so a free purchase goes ahead even with a zero
            // balance. For example, a balance of 30 against a total of 50 shows the
            // insufficient-funds alert.
            if (accountBalanceDecimal < salePriceWithDeposit && salePriceWithDeposit != 0)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Purchase Request", "You have insufficient funds in your account. Click ADD FUNDS to top up your account.", "OK");
            }
            else
            {
                //check if user has entered the team name
                if (TeamName.Trim() == string.Empty)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Purchase Request", "Please enter the name you would like to give your team.", "OK");
                }
                else
                {
                    //complete the purchase request
                    try
                    {
                        // IsBusy is set inside the try block so that the finally block clears it
                        // on every exit, including when the API call throws.
                        this.IsBusy = true;
                        var response = await CALMEDORWebAPIService.CompleteDynastyTeamForSalePurchaseRequest(new DynastyTeamSalePurchaseInputModel()
                        {
                            TeamName = TeamName.Trim(),
                            DynastyTeamForSalePurchaseRequestID = PurchaseRequest.DynastyTeamForSalePurchaseRequestID
                        });
                        if (response.Status)
                        {
                            // The returned Data is kept as a string, and the league and team IDs
                            // from the request are stored in App-wide fields before any navigation
                            // starts.
                            var ltuid = response.Data.ToString();
                            App.leagueID = PurchaseRequest.LeagueID;
                            App.teamID = PurchaseRequest.TeamID;
                            App.ltuid = ltuid;


                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Purchase Request", "Purchase Succcessful. You will now be redirect to the league lineup", "OK");

                            var routeContestLobby = "//ContestLobbyEntryPage";
                            var routeMyTeams = "//MyTeamsPage";
                            var routeSetLineupPage = "SetLineupPage";

                            // Two absolute routes, opened without animation, reset the navigation
                            // to the MyTeamsPage tab. SetLineupPage is then pushed as a relative
                            // route on top of it, and the order of these three calls matters.
                            await Shell.Current.GoToAsync(routeContestLobby, false);
                            await Shell.Current.GoToAsync(routeMyTeams, false);
                            await Shell.Current.GoToAsync(routeSetLineupPage);
                        }
                        else
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Purchase Request", response.Message, "OK");
                        }
                    }
                    catch (Exception ex)
                    {
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Purchase Request", ex.Message, "OK");
                    }
                    finally
                    {
                        this.IsBusy = false;
                    }
                }
            }
        }
        async Task CancelPurchase()
        {
            var message = $"Are you sure you want to cancel this purchase? Your purchase request will be cancelled and the dynasty team will be relisted for sale.";
            // This DisplayAlert overload returns true only when the user taps "Yes".
            if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Cancel Purchase Request", message, "Yes", "No"))
            {
                var response = await CALMEDORWebAPIService.UserCancelsDynastyTeamForSalePendingPurchase(new DynastyForSaleInputModel(DynastyForSalePurchaseRequestID));
                // If the server does not confirm the cancellation, nothing is shown and the user
                // stays on the page.
                if (response.Status)
                {
                    await Shell.Current.GoToAsync("..");
                }
            }
        }
        async Task AddFunds()
        {
            // The top-up is BuyersPurchasePrice minus the current balance, and it never goes below
            // 0. For example, a price of 75 and a balance of 20 give 55.00, while a balance of 90
            // gives 0.00.
            decimal topUpAmount = PurchaseRequest.BuyersPurchasePrice - accountBalanceDecimal;
            if (topUpAmount < 0)
                topUpAmount = 0;

            // "F2" formats with two decimals in the current culture, and the result is passed to
            // AddFundsPage as a query parameter.
            var route = $"AddFundsPage?PrepopulatedDepositAmount={topUpAmount.ToString("F2")}";
            await Shell.Current.GoToAsync(route);
        }
        async Task<bool> GetGeolocationInfo()
        {
            try
            {
                // The cached last known location is tried first. Only if it is null does the code
                // ask for a fresh fix at medium accuracy, waiting up to 30 seconds. Both calls can
                // return null without throwing.
                geoLocationInfo = await Geolocation.GetLastKnownLocationAsync();

                if (geoLocationInfo == null)
                {
                    geoLocationInfo = await Geolocation.GetLocationAsync(new GeolocationRequest
                    {
                        DesiredAccuracy = GeolocationAccuracy.Medium,
                        Timeout = TimeSpan.FromSeconds(30)
                    });
                }

                return true;
            }
            catch (Exception ex)
            {
                var resultMessage = "CALMEDOR are unable to detect your location. " +
                    "Contact admin with the following error: " + ex.Message;

                // A message containing "Denied" gets the jurisdiction explanation; any other error
                // shows its raw text. Returning false makes Refresh show only the
                // location-unavailable message.
                if (ex.Message.IndexOf("Denied") > -1)
                {
                    resultMessage = "CALMEDOR are unable to detect your location. " +
                    "You will be unable to make a deposit or register for a league until we are able to detect " +
                    "that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                }


                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Location not detected", resultMessage, "OK");
                return false;
            }
        }
    }
}

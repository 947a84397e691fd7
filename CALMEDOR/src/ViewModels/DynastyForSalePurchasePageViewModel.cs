/*
 * Drives the page where a buyer completes a pending purchase of a dynasty team listed for sale.
 * Each time the page appears, Refresh gets the device location and has the web service check it.
 * It then validates the purchase request ID passed in by navigation, and only for a valid request
 * loads the account balance and the request details. The buyer can apply or remove a promo code
 * (each replaces PurchaseRequest with the service's copy), add funds, cancel, or complete the
 * purchase. CompletePurchase checks the price against the balance cached by Refresh, and the bound
 * visibility flags decide which message or section the page shows.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Newtonsoft.Json.Linq;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(DynastyForSalePurchaseRequestID), "DynastyForSalePurchaseRequestID")]
[ObservableObject]
public partial class DynastyForSalePurchasePageViewModel : BaseViewModel
{
    private readonly IFFPCWebService calmedorWebService;
    private readonly ILocationService locationService;

    [ObservableProperty]
    private bool isBusy;

    /// <summary>
    /// Set by GetGeolocationInfo and read by Refresh for the longitude and latitude sent to the
    /// server-side geolocation check.
    /// </summary>
    private Location? geoLocationInfo;

    [ObservableProperty]
    private DynastyTeamForSalePurchaseRequest purchaseRequest;

    [ObservableProperty]
    private string statusMessages = string.Empty;

    [ObservableProperty]
    private bool showLocationNotAvilableMessageOnly;

    [ObservableProperty]
    private bool showCompletePurchaseForm;

    [ObservableProperty]
    private bool showStatusMessages;

    [ObservableProperty]
    private string accountBalance = string.Empty;

    [ObservableProperty]
    private string teamName = string.Empty;

    [ObservableProperty]
    private bool showTimeoutWarningMessage;

    [ObservableProperty]
    private bool showPurchaseDetailsSection;

    /// <summary>
    /// Numeric balance kept beside the formatted AccountBalance string so CompletePurchase and
    /// AddFunds can compare it with prices; it stays zero until Refresh handles a valid request.
    /// </summary>
    private decimal accountBalanceDecimal = decimal.Zero;

    [ObservableProperty]
    private string manualEntryPromoCode = string.Empty;

    public DynastyForSalePurchasePageViewModel(IFFPCWebService calmedorWebService, ILocationService locationService)
	{
		this.calmedorWebService=calmedorWebService;
        this.locationService = locationService;
    }

    public int DynastyForSalePurchaseRequestID { get; set; }

    [RelayCommand]
    private async Task Appearing()
    {
        await this.Refresh();
    }

    [RelayCommand]
    private async Task Back()
    {
        // Back does not simply navigate: it runs the cancel flow, which asks for confirmation and
        // cancels the request on the server before leaving.
        await this.CancelPurchase();
    }

    [RelayCommand]
    private async Task Refresh()
    {
        // The location step must pass before anything about the purchase is loaded; a false result
        // leaves only the location-not-available message visible.
        if (await this.GetGeolocationInfo())
        {
            if (this.geoLocationInfo == null)
            {
                var Msg = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                await Application.Current.Windows[0].Page.DisplayAlert("Location not detected", Msg, "OK");
                this.ShowLocationNotAvilableMessageOnly = true;
                return;
            }

            var geolocationCheckInputModel = new GeolocationCheckInputModel(SiteSettings.SessionID, this.geoLocationInfo.Longitude, this.geoLocationInfo.Latitude);
            var geolocationResponse = await this.calmedorWebService.GeolocationCheck(geolocationCheckInputModel);
            // A failed server check shows the server's message and leaves the page through Shell's
            // relative ".." route.
            if (!geolocationResponse.Status)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Geolocation Check Failed", geolocationResponse.Message, "Ok");
                await Shell.Current.GoToAsync("..");
                return;
            }
        }
        else
        {
            this.ShowLocationNotAvilableMessageOnly = true;
            return;
        }

        // Only the default branch of the switch below sets validRequest, so every other path ends
        // by showing the text held in invalidRequestMessage.
        bool validRequest = false;
        string invalidRequestMessage = string.Empty;

        if (this.DynastyForSalePurchaseRequestID == 0)
        {
            invalidRequestMessage = "There is insufficient information to find the purchase request you are trying to complete. Please contact CALMEDOR.";
        }
        else
        {
            var dynastyForSaleInputModel = new DynastyForSaleInputModel(this.DynastyForSalePurchaseRequestID);
            var validation = await this.calmedorWebService.ValidateDynastyTeamForSalePurchaseRequest(dynastyForSaleInputModel);
            // A true Status means the call worked, and ResultCode then decides whether the request
            // is usable: codes 100 to 106 each reject it, and any other code counts as valid. For
            // example, 105 and 106 both report that the user already owns a team in the league.
            if (validation.Status)
            {
                switch (validation.ResultCode)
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
                // When the validation call itself fails, the service's own message is shown
                // instead.
                invalidRequestMessage = validation.Message;
            }
        }

        if (validRequest)
        {
            var accountBalanceInputModel = new AddFundsInputModel(SiteSettings.SessionID);
            var response = await this.calmedorWebService.GetUserAccountBalance(accountBalanceInputModel);
            // The balance comes back in response.Data; "C2" formats it as currency with two
            // decimals in the current culture.
            this.accountBalanceDecimal = Convert.ToDecimal(response.Data);
            this.AccountBalance = this.accountBalanceDecimal.ToString("C2");
            await this.GetPurchaseRequest();
        }
        else
        {
            // The invalid path still shows the form area so the status message is visible, but it
            // keeps the purchase details and timeout warning hidden.
            this.ShowTimeoutWarningMessage = false;
            this.StatusMessages = invalidRequestMessage;
            this.ShowStatusMessages = true;
            this.ShowCompletePurchaseForm = true;
            return;
        }

        // Reached only for a valid request, after the balance and details have loaded.
        this.ShowCompletePurchaseForm = true;
        this.ShowTimeoutWarningMessage = true;
        this.ShowPurchaseDetailsSection = true;
    }

    private async Task GetPurchaseRequest()
    {
        var dynastyForSaleInputModel = new DynastyForSaleInputModel(this.DynastyForSalePurchaseRequestID);
        this.PurchaseRequest = await this.calmedorWebService.GetDynastyTeamForSalePurchaseRequestDetails(dynastyForSaleInputModel);
    }

    [RelayCommand]
    private async Task ApplyPromoCode()
    {
        // The code is trimmed first, so whitespace-only input counts as empty and triggers a toast
        // through the IMessage dependency service.
        if (string.IsNullOrEmpty(this.ManualEntryPromoCode.Trim()))
        {
            DependencyService.Get<IMessage>().LongAlert("Enter promo code");
        }
        else
        {
            var teamForSaleInputModel = new DynastyForSaleInputModel(this.DynastyForSalePurchaseRequestID);
            teamForSaleInputModel.SiteUserID = SiteSettings.SiteUserID;
            // LeagueID is read from the request loaded by Refresh, so this command relies on that
            // load having happened.
            teamForSaleInputModel.LeagueID = this.purchaseRequest.LeagueID;
            teamForSaleInputModel.PromoCode = this.ManualEntryPromoCode.Trim();
            var response = await this.calmedorWebService.ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest(teamForSaleInputModel);
            // Only a true Status with ResultCode 1 counts as applied. Data is then a JSON object
            // turned into a new request, and a null result keeps the current one. Any other
            // response shows the service message.
            if (response.Status && response.ResultCode == 1)
            {
                var data = (JObject)response.Data;
                var purchaseRequest = data.ToObject<DynastyTeamForSalePurchaseRequest>();
                if (purchaseRequest != null)
                {
                    this.PurchaseRequest = purchaseRequest;
                }
            }
            else
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Apply Promo Code", response.Message, "OK");
            }
        }
    }

    [RelayCommand]
    private async Task RemovePromoCode()
    {
        // The service is called only when a promo code is currently applied, and its returned
        // request replaces the current one.
        if (!string.IsNullOrEmpty(this.PurchaseRequest.PromoCode))
        {
            var teamForSaleInputModel = new DynastyForSaleInputModel(this.DynastyForSalePurchaseRequestID);
            this.PurchaseRequest = await this.calmedorWebService.RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest(teamForSaleInputModel);
        }
    }

    [RelayCommand]
    private async Task CompletePurchase()
    {
        this.ShowTimeoutWarningMessage = false;
        this.StatusMessages = string.Empty;
        this.ShowStatusMessages = false;

        // Price is the sale price plus the deposit, or the promo price plus the deposit when a
        // promo code is set. For example, with sale 100, promo 80 and deposit 20, the price is 120
        // without a code and 100 with one.
        decimal purchasePrice = (decimal)(this.PurchaseRequest.SalePrice + PurchaseRequest.DepositAmount);
        if (this.PurchaseRequest.PromoCode.Trim() != string.Empty)
        {
            purchasePrice = (decimal)(this.PurchaseRequest.PromoPrice + PurchaseRequest.DepositAmount);
        }

        // The funds check is skipped when the price is zero, so a free purchase passes even with a
        // zero balance. A balance of 90 against a price of 100 stops here.
        if (this.accountBalanceDecimal < purchasePrice && purchasePrice != decimal.Zero)
        {
            await Application.Current.Windows[0].Page.DisplayAlert("Purchase Request", "You have insufficient funds in your account. Click ADD FUNDS to top up your account.", "OK");
            return;
        }

        // A team name is required after trimming, and the trimmed value is what gets sent.
        if (this.TeamName.Trim() == string.Empty)
        {
            await Application.Current.Windows[0].Page.DisplayAlert("Purchase Request", "Please enter the name you would like to give your team.", "OK");
            return;
        }

        try
        {
            // The finally block clears IsBusy whether the call succeeds, returns a failure or
            // throws.
            this.IsBusy = true;
            var teamSalePurchaseInputModel = new DynastyTeamSalePurchaseInputModel();
            teamSalePurchaseInputModel.TeamName = this.TeamName.Trim();
            teamSalePurchaseInputModel.DynastyTeamForSalePurchaseRequestID = this.PurchaseRequest.DynastyTeamForSalePurchaseRequestID;

            var response = await this.calmedorWebService.CompleteDynastyTeamForSalePurchaseRequest(teamSalePurchaseInputModel);
            if (response.Status)
            {
                //** maintain context
                var ltuID = response.Data.ToString();
                // Data holds the new LTU ID as text; it is stored in SiteSettings together with
                // the league and team IDs from the purchase request before navigating away.
                SiteSettings.LeagueID = this.PurchaseRequest.LeagueID;
                SiteSettings.TeamID = this.PurchaseRequest.TeamID;
                SiteSettings.LTUID = ltuID;

                await Application.Current.Windows[0].Page.DisplayAlert("Purchase Request", "Purchase Succcessful. You will now be redirect to the league lineup", "OK");

                var routeLobby = "//LobbyPage";
                var routeMyTeams = "//MyTeamsPage";
                var routeSetLineupPage = "setlineuppage";

                // Each hop goes to an absolute root without animation, first the lobby and then My
                // Teams, before setlineuppage is pushed as a relative route. The lineup page
                // therefore sits on the My Teams stack rather than on top of this purchase page.
                await Shell.Current.GoToAsync(routeLobby, false);
                await Shell.Current.GoToAsync(routeMyTeams, false);
                await Shell.Current.GoToAsync(routeSetLineupPage);
            }
            else
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Purchase Request", response.Message, "OK");
            }
        }
        catch (Exception ex)
        {
            // The exception text goes straight into the alert, and the finally block still runs.
            await Application.Current.Windows[0].Page.DisplayAlert("Purchase Request", ex.Message, "OK");
        }
        finally
        {
            this.IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task CancelPurchase()
    {
        string Msg = "Are you sure you want to cancel this purchase? Your purchase request will be cancelled and the dynasty team will be relisted for sale.";

        // DisplayAlert with accept and cancel buttons returns true only when "Yes" is chosen; "No"
        // leaves the request and the page unchanged.
        bool Response = await Application.Current.Windows[0].Page.DisplayAlert("Cancel Purchase Request", Msg, "Yes", "No");

        if (Response)
        {
            var teamForSaleInputModel = new DynastyForSaleInputModel(this.DynastyForSalePurchaseRequestID);
            var response = await this.calmedorWebService.UserCancelsDynastyTeamForSalePendingPurchase(teamForSaleInputModel);

            // A failed cancellation shows nothing, and the page stays open.
            if (response.Status)
            {
                //** Back to previous page
                await Shell.Current.GoToAsync("..");
            }
        }
    }

    [RelayCommand]
    private async Task AddFunds()
    {
        // The top-up amount is the buyer's purchase price minus the balance, floored at zero. For
        // example, a price of 150 and a balance of 40.50 give 109.50, which is passed to
        // addfundspage as "109.50" through "F2" in the current culture. A balance above the price
        // gives 0.00.
        var amount = this.PurchaseRequest.BuyersPurchasePrice - this.accountBalanceDecimal;
        if (amount < decimal.Zero)
        {
            amount = 0.0M;
        }

        var route = $"addfundspage?PrepopulatedDepositAmount={amount.ToString("F2")}";
        await Shell.Current.GoToAsync(route);
    }

    /// <summary>
    /// Returns true only when the location service yields a location. A null result or any
    /// exception returns false, and an exception also raises an alert.
    /// </summary>
    private async Task<bool> GetGeolocationInfo()
    {
        try
        {
            this.geoLocationInfo = await this.locationService.GetLocationAsync();

            if (this.geoLocationInfo == null)
            {
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            var Msg = "We are unable to detect your location. Please email support@helpdesk.example with the following error: " + ex.Message;
            // A message containing "Denied" (IndexOf here matches case) gets the
            // restricted-jurisdiction text instead of the generic text that includes the error.
            if (ex.Message.IndexOf("Denied") > -1)
            {
                Msg = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
            }

            await Application.Current.Windows[0].Page.DisplayAlert("Location not detected", Msg, "OK");
            return false;
        }
    }
}

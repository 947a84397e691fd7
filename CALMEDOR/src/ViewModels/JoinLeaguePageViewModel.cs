/*
 * Drives the page where a user joins a league, from checking their location through to submitting
 * the join request. When the page appears, the location lookup runs first; only with a location
 * does it load the account balance and the league's pricing (a LeaguePurchaseViewModel). After
 * that the user can toggle a promo code, switch between using and ignoring account credit (each
 * switch re-fetches pricing), top up funds, or submit the join. The captured location, the
 * available credit transaction ID and JoinLeagueRequestInfo are shared across these commands, so
 * Refresh must have run before the other commands send anything.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(LeagueID), nameof(LeagueID))]
    [ObservableObject]
    public partial class JoinLeaguePageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;
        private readonly ILocationService locationService;

        /// <summary>
        /// Filled from the navigation query string through the QueryProperty attribute, and sent
        /// with every league request.
        /// </summary>
        public int LeagueID { get;set;}

        [ObservableProperty]
        private bool isBusy;

        [ObservableProperty]
        private LeaguePurchaseViewModel joinLeagueRequestInfo;

        [ObservableProperty]
        private string teamName = string.Empty;

        [ObservableProperty]
        private string coManagerName = string.Empty;

        [ObservableProperty]
        private string coManagerEmailAddress = string.Empty;

        /// <summary>
        /// Changing this also raises change notification for ShowValidationMessage, so the message
        /// area shows or hides as the text is set or cleared.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowValidationMessage))]
        private string validationMessage = string.Empty;

        [ObservableProperty]
        public ObservableRangeCollection<DraftLobbyLeague> lobbyLeagues = new ObservableRangeCollection<DraftLobbyLeague>();

        [ObservableProperty]
        private bool showLocationNotAvilableMessageOnly;

        [ObservableProperty]
        private bool showJoinLeagueForm;

        [ObservableProperty]
        private decimal userAccountBalance;

        /// <summary>
        /// Set by GetGeolocationInfo during Refresh and read again by RefreshJoinLeagueRequestInfo,
        /// which assumes Refresh has already stored a location.
        /// </summary>
        Location? geoLocationInfo;

        /// <summary>
        /// Zero means no credit is on offer; otherwise it is the CreditTranID taken from the latest
        /// league info.
        /// </summary>
        int availableCreditTranID;

        [ObservableProperty]
        bool showCreditUseChoice;

        [ObservableProperty]
        private bool showUseAvailableCreditSection;

        /// <summary>
        /// Starts true so the option to ignore credit is the one offered first; the two
        /// credit-choice commands keep this and ShowUseAvailableCreditSection opposite.
        /// </summary>
        [ObservableProperty]
        private bool showIgnoreCreditSection = true;

        public JoinLeaguePageViewModel(IFFPCWebService calmedorWebService, ILocationService locationService)
        {
            this.calmedorWebService = calmedorWebService;
            this.locationService = locationService;
        }

        public bool ShowValidationMessage
        {
            get { return !string.IsNullOrEmpty(this.ValidationMessage); }
        }

        [RelayCommand]
        async Task Appearing()
        {
            await this.Refresh();
        }

        /// <summary>
        /// Builds the page state: location first, then balance, then league pricing with credit
        /// applied (IgnoreCredit false).
        /// </summary>
        async Task Refresh()
        {
            IsBusy = true;

            // If no location is obtained, the page switches to the location-only message and makes
            // neither the balance nor the league request.
            if (await this.GetGeolocationInfo())
            {
                if (geoLocationInfo == null)
                {
                    string geolocationMessage = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";

                    await Application.Current.Windows[0].Page.DisplayAlert("Location not detected", geolocationMessage, "OK");

                    this.ShowLocationNotAvilableMessageOnly = true;

                    IsBusy = false;

                    return;
                }
            }
            else
            {
                this.ShowLocationNotAvilableMessageOnly = true;

                IsBusy = false;

                return;
            }

            AddFundsInputModel addFundsInputModel = new AddFundsInputModel(SiteSettings.SessionID);

            ResponseModel getUserAccountBalanceResponse = await this.calmedorWebService.GetUserAccountBalance(addFundsInputModel);

            // The balance arrives untyped in Data and is converted with Convert.ToDecimal.
            this.UserAccountBalance = Convert.ToDecimal(getUserAccountBalanceResponse.Data);

            JoinLeagueRequestInputModel joinLeagueRequestInput = new JoinLeagueRequestInputModel()
            {
                SessionID = SiteSettings.SessionID,
                LeagueID = this.LeagueID,
                Longitude = geoLocationInfo.Longitude,
                Latitude = geoLocationInfo.Latitude,
                IgnoreCredit = false
            };

            ResponseModel getLeagueInfo = await calmedorWebService.GetJoinLeagueRequestInfo(joinLeagueRequestInput);

            // On success, Data is expected to be a JSON object that maps onto
            // LeaguePurchaseViewModel; the credit flags are then taken from that new info.
            if (getLeagueInfo.Status)
            {
                JObject dataJsonObj = (JObject)getLeagueInfo.Data;
                this.JoinLeagueRequestInfo = dataJsonObj.ToObject<LeaguePurchaseViewModel>();

                this.ShowCreditOptionIfAvailable();
            }
            else
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Join Failed", getLeagueInfo.Message, "Ok");
            }

            // The join form is shown even after a failed league-info request, in which case
            // JoinLeagueRequestInfo keeps its earlier value, possibly null.
            this.ShowJoinLeagueForm = true;

            IsBusy = false;
        }

        /// <summary>
        /// Re-fetches pricing after the user changes the credit choice, reusing the location
        /// captured by Refresh instead of looking it up again.
        /// </summary>
        async Task RefreshJoinLeagueRequestInfo()
        {
            IsBusy = true;

            bool useAvailableCredit = false;

            // IgnoreCredit becomes true only when credit was offered and
            // ShowUseAvailableCreditSection is showing, which is the state
            // ChooseToIgnoreAvailableCredit sets.
            if (this.availableCreditTranID != 0 && ShowUseAvailableCreditSection)
            {
                useAvailableCredit = true;
            }

            JoinLeagueRequestInputModel joinLeagueRequestInput = new JoinLeagueRequestInputModel()
            {
                SessionID = SiteSettings.SessionID,
                LeagueID = this.LeagueID,
                Longitude = geoLocationInfo.Longitude,
                Latitude = geoLocationInfo.Latitude,
                IgnoreCredit = useAvailableCredit
            };

            ResponseModel getLeagueInfo = await calmedorWebService.GetJoinLeagueRequestInfo(joinLeagueRequestInput);

            if (getLeagueInfo.Status)
            {
                JObject dataJsonObj = (JObject)getLeagueInfo.Data;
                this.JoinLeagueRequestInfo = dataJsonObj.ToObject<LeaguePurchaseViewModel>();

                this.ShowCreditOptionIfAvailable();
            }
            else
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Join Failed", getLeagueInfo.Message, "Ok");
            }

            this.ShowJoinLeagueForm = true;

            IsBusy = false;
        }

        [RelayCommand]
        async Task AddFunds()
        {
            if (this.JoinLeagueRequestInfo == null)
            {
                return;
            }

            // Deposit needed to cover the purchase, for example a fee of 150.00 with a balance of
            // 40.25 gives 109.75; when the balance already covers the fee, the value is clamped to
            // 0.
            decimal addFundsBy = this.JoinLeagueRequestInfo.TotalPurchaseFee - this.UserAccountBalance;

            if (addFundsBy < 0)
            {
                addFundsBy = 0;
            }

            // The amount is formatted with two decimals ("109.75", or "0.00" when clamped) and
            // passed as a query parameter to the add-funds page.
            string route = "addfundspage?PrepopulatedDepositAmount=" + addFundsBy.ToString("F2");

            await Shell.Current.GoToAsync(route);
        }

        [RelayCommand]
        async Task ApplyRemovePromoCode()
        {
            if (this.JoinLeagueRequestInfo == null)
            {
                return;
            }

            this.ValidationMessage = string.Empty;

            // Acts as a toggle: if a manual code is already applied, these four fields are cleared
            // locally and the server is not contacted.
            if (this.JoinLeagueRequestInfo.ManualPromoCodeApplied)
            {
                this.JoinLeagueRequestInfo.PromoCode = string.Empty;
                this.JoinLeagueRequestInfo.ManualPromoCodeDescription = string.Empty;
                this.JoinLeagueRequestInfo.AmountToReduceLeaguePriceWithPromoCodeApplied = 0;
                this.JoinLeagueRequestInfo.ManualPromoCodeApplied = false;

                return;
            }

            string promoCode = this.JoinLeagueRequestInfo.PromoCode;

            if (string.IsNullOrEmpty(promoCode))
            {
                // An empty code is reported with a transient platform message rather than through
                // ValidationMessage.
                DependencyService.Get<IMessage>().LongAlert("Enter promo code");

                return;
            }

            PromoCodeValidationInputModel promoCodeValidationInput =
            new PromoCodeValidationInputModel(SiteSettings.SessionID, this.LeagueID, promoCode);

            PromoCodeValidationResponse validationResponse = await this.calmedorWebService.ValidatePromoCode(promoCodeValidationInput);

            if (validationResponse.IsValid)
            {
                // The code and discount saved here are the ones the server returned, not the text
                // the user typed.
                this.JoinLeagueRequestInfo.PromoCode = validationResponse.PromoCode;
                this.JoinLeagueRequestInfo.ManualPromoCodeDescription = validationResponse.PromoCodeDescription;
                this.JoinLeagueRequestInfo.AmountToReduceLeaguePriceWithPromoCodeApplied = validationResponse.AmountToReduceLeaguePriceWithPromoCodeApplied;
                this.JoinLeagueRequestInfo.ManualPromoCodeApplied = true;
            }
            else
            {
                // Setting the reason also makes ShowValidationMessage true through the property
                // notification.
                this.ValidationMessage = validationResponse.InvalidReason;
            }
        }

        [RelayCommand]
        async Task JoinLeague()
        {
            if (this.JoinLeagueRequestInfo == null)
            {
                return;
            }

            // Clearing first means a message left from an earlier attempt is gone before the
            // checks run again.
            this.ValidationMessage = string.Empty;

            ValidationResult validationResult = this.ValidateJoinLeague();

            if (!validationResult.IsValid)
            {
                this.ValidationMessage = validationResult.ValidationFailureMessage;

                return;
            }

            string msg = "Are you sure you want to join this league?";

            bool isClicked = await Application.Current.Windows[0].Page.DisplayAlert("Confirm Join League", msg, "Join", "Cancel");

            if (isClicked)
            {
                string promoCode = string.Empty;

                // A promo code is sent only when one was applied through ApplyRemovePromoCode and
                // is not blank after trimming; otherwise an empty string is sent.
                if (JoinLeagueRequestInfo.ManualPromoCodeApplied && JoinLeagueRequestInfo.PromoCode.Trim() != string.Empty)
                {
                    promoCode = JoinLeagueRequestInfo.PromoCode.Trim();
                }

                bool useAvailableCredit = false;

                // Uses the same rule as RefreshJoinLeagueRequestInfo so the submitted credit
                // choice matches the pricing shown.
                if (this.availableCreditTranID != 0 && ShowUseAvailableCreditSection)
                {
                    useAvailableCredit = true;
                }

                JoinLeagueInputModel joinLeagueInput = new JoinLeagueInputModel()
                {
                    SessionID = SiteSettings.SessionID,
                    LeagueID = this.LeagueID,
                    TeamName = this.TeamName.Trim(),
                    CoManager = JoinLeagueRequestInfo.CoManagerAdded,
                    CoManagerName = this.CoManagerName.Trim(),
                    CoManagerEmail = this.CoManagerEmailAddress.Trim(),
                    CoManagerAtVegasDraft = JoinLeagueRequestInfo.CoManagerAtVegasDraftAdded,
                    DepositPaymentOnly = JoinLeagueRequestInfo.DepositOptionSelected,
                    PurchaseTotal = Convert.ToInt32(this.JoinLeagueRequestInfo.TotalPurchaseFee),
                    ManualPromoCodeApplied = promoCode,
                    IgnoreCredit = useAvailableCredit
                };

                ResponseModel joinLeagueResponse = await this.calmedorWebService.JoinLeague(joinLeagueInput);

                // Only a ResultCode of 1 counts as success; any other value shows the server's
                // message and leaves the user on the page.
                if (joinLeagueResponse.ResultCode == 1)
                {
                    await Application.Current.Windows[0].Page.DisplayAlert("Success", joinLeagueResponse.Message, "Ok");

                    string routeLobbyPage = "//LobbyPage";
                    string routeMyTeams = "//MyTeamsPage";

                    // Both routes are absolute and run without animation, going to the lobby first
                    // and then to My Teams, so the user does not land back on this join page.
                    await Shell.Current.GoToAsync(routeLobbyPage, false);

                    await Shell.Current.GoToAsync(routeMyTeams, false);
                }
                else
                {
                    await Application.Current.Windows[0].Page.DisplayAlert("Join Failed", joinLeagueResponse.Message, "Ok");
                }
            }
        }

        /// <summary>
        /// Returns the first failure found: the team name is checked first, and the co-manager
        /// fields only matter when the league info has CoManagerAdded set.
        /// </summary>
        ValidationResult ValidateJoinLeague()
        {
            if (string.IsNullOrEmpty(this.TeamName))
            {
                return new ValidationResult(false, "Team Name cannot be empty.");
            }
                
            if (this.JoinLeagueRequestInfo.CoManagerAdded)
            {
                if (string.IsNullOrEmpty(this.CoManagerName) || string.IsNullOrEmpty(this.CoManagerEmailAddress))
                {
                    return new ValidationResult(false, "Co-Manager name and email address cannot be empty when you have selected the Co-Manager option.");
                }
            }

            return new ValidationResult(true, "Valid");
        }

        /// <summary>
        /// Returns true only when a non-null location was obtained. A null result returns false
        /// with no alert, while an exception shows an alert and also returns false.
        /// </summary>
        async Task<bool> GetGeolocationInfo()
        {
            try
            {
                this.geoLocationInfo = await locationService.GetLocationAsync();

                if (this.geoLocationInfo == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                string geolocationMessage = "CALMEDOR are unable to detect your location. Contact admin with the following error: " + ex.Message;

                // Errors whose message contains "Denied" get the restricted-jurisdiction wording
                // instead of the raw error text.
                if (ex.Message.IndexOf("Denied") > -1)
                {
                    geolocationMessage = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                }

                await Application.Current.Windows[0].Page.DisplayAlert("Location not detected", geolocationMessage, "OK");

                return false;
            }
        }


        [RelayCommand]
        async Task Back()
        {
            // ".." navigates back one page in the Shell stack.
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Copies the credit offer from the latest league info: it stores CreditTranID and shows
        /// the credit choice when ApplyAvailableCreditToPurchase is set, and otherwise resets the
        /// ID to zero and hides the choice. It contains no awaits, so its work is done by the time
        /// the call returns.
        /// </summary>
        async Task ShowCreditOptionIfAvailable()
        {
            if (this.JoinLeagueRequestInfo.ApplyAvailableCreditToPurchase)
            {
                this.availableCreditTranID = this.JoinLeagueRequestInfo.CreditTranID;
                this.ShowCreditUseChoice = true;
            }
            else
            {
                this.availableCreditTranID = 0;
                this.ShowCreditUseChoice = false;
            }
        }

        [RelayCommand]
        async Task ChooseToIgnoreAvailableCredit()
        {
            // Swapping the sections before the refresh is what makes RefreshJoinLeagueRequestInfo
            // send IgnoreCredit as true.
            this.ShowIgnoreCreditSection = false;
            this.ShowUseAvailableCreditSection = true;

            await this.RefreshJoinLeagueRequestInfo();
        }

        [RelayCommand]
        async Task ChooseToUseAvailableCredit()
        {
            // Showing the ignore section again makes the next refresh send IgnoreCredit as false,
            // so credit is applied again.
            this.ShowIgnoreCreditSection = true;
            this.ShowUseAvailableCreditSection = false;

            await this.RefreshJoinLeagueRequestInfo();
        }
    }
}

/*
 * Drives the join-league screen for the league whose ID arrives as a Shell query parameter.
 * Refresh requires internet access and a device location. It obtains coordinates through
 * GetGeolocationInfo, loads the user's balance, then requests the league's purchase details with
 * those coordinates, and shows the form once details exist. Promo codes are applied or removed in
 * place on JoinLeagueRequestInfo, and AddFunds navigates with the shortfall prefilled. JoinLeague
 * validates the form, asks for confirmation and submits everything to the web API service.
 * Appearing subscribes to connectivity changes and Disappearing unsubscribes, so the two must stay
 * paired.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using MvvmHelpers;
using MvvmHelpers.Commands;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using Newtonsoft.Json.Linq;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell copies the LeagueID query value from the navigation route into LeagueID. Refresh,
    /// promo validation and JoinLeague all send that value to the server.
    /// </summary>
    [QueryProperty(nameof(LeagueID), nameof(LeagueID))]
    public class JoinLeagueViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the purchase details returned by the server. AddFunds, ApplyRemovePromoCode,
        /// JoinLeague and ValidateJoinLeague all dereference it, so they depend on an earlier
        /// successful Refresh.
        /// </summary>
        private LeaguePurchaseViewModel joinLeagueRequestInfo;

        private bool showLocationNotAvilableMessageOnly;
        private bool showJoinLeagueForm;

        private string teamName = string.Empty;
        private string coManagerName = string.Empty;
        private string coManagerEmailAddress = string.Empty;

        /// <summary>
        /// Set by GetGeolocationInfo. Refresh sends its longitude and latitude with the
        /// join-request call.
        /// </summary>
        private Location geoLocationInfo;

        private string validationMessage = string.Empty;
        private decimal userAccountBalance = 0;

        private bool networkConnectionFound = true;

        public int LeagueID { get; set; }

        public LeaguePurchaseViewModel JoinLeagueRequestInfo
        {
            get { return joinLeagueRequestInfo; }
            set { SetProperty(ref joinLeagueRequestInfo, value); }
        }

        public string TeamName
        {
            get { return teamName; }
            set { SetProperty(ref teamName, value); }
        }

        public string CoManagerName
        {
            get { return coManagerName; }
            set { SetProperty(ref coManagerName, value); }
        }

        public string CoManagerEmailAddress
        {
            get { return coManagerEmailAddress; }
            set { SetProperty(ref coManagerEmailAddress, value); }
        }

        public decimal UserAccountBalance
        {
            get { return userAccountBalance; }
            set { SetProperty(ref userAccountBalance, value); }
        }

        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            // Also raises a change for NetworkConnectionNotFound, because that computed property
            // has no setter of its own to notify bindings.
            set { SetProperty(ref networkConnectionFound, value); OnPropertyChanged("NetworkConnectionNotFound"); }
        }
        public bool NetworkConnectionNotFound => !networkConnectionFound;

        public bool ShowLocationNotAvilableMessageOnly
        {
            get { return showLocationNotAvilableMessageOnly; }
            set { SetProperty(ref showLocationNotAvilableMessageOnly, value); }
        }

        public bool ShowJoinLeagueForm
        {
            get { return showJoinLeagueForm; }
            set { SetProperty(ref showJoinLeagueForm, value); }
        }

        public string ValidationMessage
        {
            get { return validationMessage; }
            // Also raises a change for ShowValidationMessage, which is computed from this value,
            // so clearing the text hides the message as well.
            set { SetProperty(ref validationMessage, value); OnPropertyChanged("ShowValidationMessage"); }
        }
        public bool ShowValidationMessage => !string.IsNullOrEmpty(ValidationMessage);

        public ObservableRangeCollection<DraftLobbyLeague> LobbyLeagues { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand AddFundsCommand { get; }
        public AsyncCommand ApplyRemovePromoCodeCommand { get; }
        public AsyncCommand JoinLeagueCommand { get; }

        public JoinLeagueViewModel()
        {
            Title = "Join League";

            LobbyLeagues = new ObservableRangeCollection<DraftLobbyLeague>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            BackCommand = new AsyncCommand(Back);
            RefreshCommand = new AsyncCommand(Refresh);
            AddFundsCommand = new AsyncCommand(AddFunds);
            ApplyRemovePromoCodeCommand = new AsyncCommand(ApplyRemovePromoCode);
            JoinLeagueCommand = new AsyncCommand(JoinLeague);
        }

        private async Task Appearing()
        {
            // Uses the property rather than the field, so bindings to both NetworkConnectionFound
            // and NetworkConnectionNotFound update before the first load.
            NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            await Refresh();
        }
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
                NetworkConnectionFound = true;
            else
                NetworkConnectionFound = false;
        }

        private async Task Refresh()
        {
            if (!networkConnectionFound)
                return;

            IsBusy = true;

            // GetGeolocationInfo returns true even when no position was obtained, so a null
            // location is handled separately here. A false result means it has already shown its
            // own alert, so only the flag is set.
            if (await GetGeolocationInfo())
            {
                if (geoLocationInfo == null)
                {
                    string message = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                    await Application.Current.MainPage.DisplayAlert("Location not detected", message, "OK");
                    ShowLocationNotAvilableMessageOnly = true;
                    IsBusy = false;
                    return;
                }
            }
            else
            {
                ShowLocationNotAvilableMessageOnly = true;
                IsBusy = false;
                return;
            }
            ResponseModel response = await CALMEDORWebAPIService.GetUserAccountBalance(new AddFundsInputModel(App.sessionID));
            // Data is passed to Convert.ToDecimal, so the balance response must carry a value that
            // converts to decimal.
            UserAccountBalance = Convert.ToDecimal(response.Data);

            ResponseModel joinLeagueRequest = await CALMEDORWebAPIService.GetJoinLeagueRequestInfo(new JoinLeagueRequestInputModel(App.sessionID, this.LeagueID, geoLocationInfo.Longitude, geoLocationInfo.Latitude));
            if (joinLeagueRequest.Status)
            {
                // On success, Data is cast to a JObject and mapped onto LeaguePurchaseViewModel,
                // which then drives the form and the fee calculations.
                var obj = (JObject)joinLeagueRequest.Data;
                JoinLeagueRequestInfo = obj.ToObject<LeaguePurchaseViewModel>();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Join Failed", joinLeagueRequest.Message, "Ok");
            }
            // The form is shown whenever request info exists; after a failed request
            // JoinLeagueRequestInfo keeps its earlier value.
            ShowJoinLeagueForm = JoinLeagueRequestInfo != null;
            IsBusy = false;
        }

        private async Task AddFunds()
        {
            if (!networkConnectionFound)
                return;

            // The shortfall is clamped at zero. A fee of 25 with a balance of 10 gives 15, sent as
            // "15.00". With a balance of 40, the difference of -15 becomes 0 and "0.00" is sent.
            // F2 uses the current culture's decimal separator.
            decimal fundsNeeded = JoinLeagueRequestInfo.TotalPurchaseFee - UserAccountBalance;
            if (fundsNeeded < 0)
                fundsNeeded = 0;

            string AddFundsPage = $"AddFundsPage?PrepopulatedDepositAmount={fundsNeeded.ToString("F2")}";
            await Shell.Current.GoToAsync(AddFundsPage);
        }

        private async Task ApplyRemovePromoCode()
        {
            ValidationMessage = string.Empty;

            // Works as a toggle. When a code is already applied, this call removes it and resets
            // the discount to 0 without contacting the server.
            if (JoinLeagueRequestInfo.ManualPromoCodeApplied)
            {
                JoinLeagueRequestInfo.PromoCode = string.Empty;
                JoinLeagueRequestInfo.ManualPromoCodeDescription = string.Empty;
                JoinLeagueRequestInfo.AmountToReduceLeaguePriceWithPromoCodeApplied = 0;
                JoinLeagueRequestInfo.ManualPromoCodeApplied = false;
                return;
            }

            string promoCode = JoinLeagueRequestInfo.PromoCode;

            if (string.IsNullOrEmpty(promoCode))
            {
                IMessage _message = DependencyService.Get<IMessage>();
                _message.LongAlert("Enter promo code");
                return;
            }
            // Only the server decides whether the code is valid. On success, the returned code,
            // description and discount replace the typed values. On failure, the server's reason
            // becomes the validation message.
            PromoCodeValidationResponse validationResponse = await CALMEDORWebAPIService.ValidatePromoCode(new PromoCodeValidationInputModel(App.sessionID, LeagueID, promoCode));
            if (validationResponse.IsValid)
            {
                JoinLeagueRequestInfo.PromoCode = validationResponse.PromoCode;
                JoinLeagueRequestInfo.ManualPromoCodeDescription = validationResponse.PromoCodeDescription;
                JoinLeagueRequestInfo.AmountToReduceLeaguePriceWithPromoCodeApplied = validationResponse.AmountToReduceLeaguePriceWithPromoCodeApplied;
                JoinLeagueRequestInfo.ManualPromoCodeApplied = true;
            }
            else
            {
                ValidationMessage = validationResponse.InvalidReason;
            }
        }

        private async Task JoinLeague()
        {
            ValidationMessage = string.Empty;

            ValidationResult validationResult = ValidateJoinLeague();
            if (!validationResult.IsValid)
            {
                ValidationMessage = validationResult.ValidationFailureMessage;
                return;
            }
            string message = $"Are you sure you want to join this league?";
            bool invoke = await Application.Current.MainPage.DisplayAlert("Confirm Join League", message, "Join", "Cancel");
            if (invoke)
            {
                string promoCode = string.Empty;
                // Only a manually applied, non-blank code is sent. In every other case an empty
                // string goes to the server.
                if (JoinLeagueRequestInfo.ManualPromoCodeApplied && JoinLeagueRequestInfo.PromoCode.Trim() != string.Empty)
                {
                    promoCode = JoinLeagueRequestInfo.PromoCode.Trim();
                }

                // Text fields are trimmed before sending. Convert.ToInt32 rounds the fee to the
                // nearest whole number, with midpoints going to the even neighbour, so 24.5
                // becomes 24 and 25.5 becomes 26.
                ResponseModel response = await CALMEDORWebAPIService.JoinLeague(new JoinLeagueInputModel(App.sessionID, LeagueID, TeamName.Trim(), JoinLeagueRequestInfo.CoManagerAdded, CoManagerName.Trim(), CoManagerEmailAddress.Trim(), JoinLeagueRequestInfo.CoManagerAtVegasDraftAdded, JoinLeagueRequestInfo.DepositOptionSelected, Convert.ToInt32(JoinLeagueRequestInfo.TotalPurchaseFee), promoCode));
                // A ResultCode of 1 is treated as success. Any other value shows the server's
                // message and leaves the user on this page.
                if (response.ResultCode == 1)
                {
                    await Application.Current.MainPage.DisplayAlert("Success", response.Message, "Ok");
                    string leaguePage = $"//ContestLobbyEntryPage";
                    // Navigates to the absolute ContestLobbyEntryPage route without animation,
                    // then issues the absolute MyTeamsPage route twice.
                    await Shell.Current.GoToAsync(leaguePage, false);

                    await Shell.Current.GoToAsync("//MyTeamsPage");
                    await Shell.Current.GoToAsync("//MyTeamsPage");
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Join Failed", response.Message, "Ok");
                }
            }
        }

        private ValidationResult ValidateJoinLeague()
        {
            // Checks run in order and the first failure is returned, so a missing team name is
            // reported before any co-manager problem.
            if (string.IsNullOrEmpty(TeamName))
            {
                return new ValidationResult(false, "Team Name cannot be empty.");
            }
            if (JoinLeagueRequestInfo.CoManagerAdded)
            {
                if (string.IsNullOrEmpty(CoManagerName) || string.IsNullOrEmpty(CoManagerEmailAddress))
                {
                    return new ValidationResult(false, "Co-Manager name and email address cannot be empty when you have selected the Co-Manager option.");
                }
            }
            return new ValidationResult(true, "Valid");
        }

        private async Task<bool> GetGeolocationInfo()
        {
            try
            {
                // Tries the cached last known position first. It asks for a fresh medium-accuracy
                // fix, waiting up to 30 seconds, only when nothing is cached.
                geoLocationInfo = await Geolocation.GetLastKnownLocationAsync();

                if (geoLocationInfo == null)
                {
                    var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(30));
                    geoLocationInfo = await Geolocation.GetLocationAsync(request);
                }
                return true;
            }
            catch (Exception ex)
            {
                string message = $"CALMEDOR are unable to detect your location. Contact admin with the following error: {ex.Message}";
                // An exception whose message contains "Denied" gets the terms-based explanation.
                // Any other exception shows its raw message in the alert.
                if (ex.Message.IndexOf("Denied") > -1)
                {
                    message = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                }
                await Application.Current.MainPage.DisplayAlert("Location not detected", message, "OK");
                // Returning false tells Refresh that the alert has already been shown, so Refresh
                // only switches to the location-unavailable view.
                return false;
            }

        }

        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }
    }
}

/*
 * Drives the page for buying teams in the $200 and $35 Playoff Challenge contests. When the page
 * appears, it subscribes to connectivity changes and runs Refresh. Refresh checks the device
 * location with the web API, then on the first load only fetches the purchase info and builds the
 * team-count pickers. The picker selections write their counts into the shared
 * ContestsPurchaseViewModel. That same object is read by the commands that add funds, apply or
 * remove a promo code, and validate and submit the join request.
 */
using CALMEDOR.Messages;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Bindable state and commands for the join page; every bindable property raises change
    /// notification through SetProperty from ViewModelBase.
    /// </summary>
    public class JoinPlayoffChallengeContestViewModel : ViewModelBase
    {
        /// <summary>
        /// Set to false at the end of the first Refresh that gets past the location check, so the
        /// purchase info and picker options are loaded only once per instance.
        /// </summary>
        private bool firstLoad = true;
        /// <summary>
        /// Starts as "cancelled" and is exposed through PopupAction; nothing in this class changes
        /// it.
        /// </summary>
        private string popupAction = "cancelled";
        

        /// <summary>
        /// Selected picker entries; their ShortName holds the team count as text, for example "3".
        /// </summary>
        private Lookup numberOf200DollarTeamsToPurchase;
        private Lookup numberOf35DollarTeamsToPurchase;

        private string howMany200DollarTeamsToPurchaseLabel = string.Empty;
        private string howMany35DollarTeamsToPurchaseLabel = string.Empty;

        private bool display200DollarTeamsForSaleOption = false;
        private bool display35DollarTeamsForSaleOption = false;

        /// <summary>
        /// Purchase details from the web API (owned and unowned team counts, limits, fees, promo
        /// code state). It is null until the first Refresh succeeds.
        /// </summary>
        private PlayoffChallengeContestsPurchaseViewModel contestsPurchaseViewModel;

        private string teamName = string.Empty;
        private string coManagerName = string.Empty;
        private string coManagerEmailAddress = string.Empty;

        private string validationMessage = string.Empty;
        /// <summary>
        /// Kept up to date by Appearing and the connectivity handler; Refresh and AddFunds do
        /// nothing while it is false.
        /// </summary>
        private bool networkConnectionFound = true;
        private bool showLocationNotAvilableMessageOnly = false;
        private bool showJoinLeagueForm = false;

        /// <summary>
        /// Filled in by GetGeolocationInfo and may stay null when no location is found; Refresh
        /// treats null as location not detected.
        /// </summary>
        private Location geoLocationInfo;

        public ObservableRangeCollection<Lookup> NumberOf200DollarTeamsToPurchaseOptions { get; set; }

        public ObservableRangeCollection<Lookup> NumberOf35DollarTeamsToPurchaseOptions { get; set; }

        public string PopupAction
        {
            get { return popupAction; }
            set { SetProperty(ref popupAction, value); }
        }

        public string HowMany200DollarTeamsToPurchaseLabel
        {
            get { return howMany200DollarTeamsToPurchaseLabel; }
            set { SetProperty(ref howMany200DollarTeamsToPurchaseLabel, value); }
        }

        public string HowMany35DollarTeamsToPurchaseLabel
        {
            get { return howMany35DollarTeamsToPurchaseLabel; }
            set { SetProperty(ref howMany35DollarTeamsToPurchaseLabel, value); }
        }

        public bool Display200DollarTeamsForSaleOption
        {
            get { return display200DollarTeamsForSaleOption; }
            set { SetProperty(ref display200DollarTeamsForSaleOption, value); }
        }

        public bool Display35DollarTeamsForSaleOption
        {
            get { return display35DollarTeamsForSaleOption; }
            set { SetProperty(ref display35DollarTeamsForSaleOption, value); }
        }

        public Lookup NumberOf200DollarTeamsToPurchase
        {
            get { return numberOf200DollarTeamsToPurchase; }
            // Pushes the chosen count into ContestsPurchaseViewModel so its purchase totals can
            // follow the picker. The value must not be null, and ContestsPurchaseViewModel must
            // already be set.
            set
            {
                SetProperty(ref numberOf200DollarTeamsToPurchase, value);

                // TryParse leaves s at 0 when ShortName is not a whole number, so a bad entry
                // counts as zero teams.
                int s = 0;
                int.TryParse(NumberOf200DollarTeamsToPurchase.ShortName, out s);
                ContestsPurchaseViewModel.Num200DollarContestTeamsToPurchase = s;
            }
        }

        public Lookup NumberOf35DollarTeamsToPurchase
        {
            get { return numberOf35DollarTeamsToPurchase; }
            set
            {
                // Mirrors the $200 setter: the parsed count, or 0 if it does not parse, goes to
                // Num35DollarContestTeamsToPurchase.
                SetProperty(ref numberOf35DollarTeamsToPurchase, value);

                int s = 0;
                int.TryParse(NumberOf35DollarTeamsToPurchase.ShortName, out s);
                ContestsPurchaseViewModel.Num35DollarContestTeamsToPurchase = s;
            }
        }

        public PlayoffChallengeContestsPurchaseViewModel ContestsPurchaseViewModel
        {
            get { return contestsPurchaseViewModel; }
            set { SetProperty(ref contestsPurchaseViewModel, value); }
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

        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            // The raised notification for NetworkConnectionNotFound keeps the inverse property in
            // step with bindings.
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        /// <summary>
        /// Derived from the same field as NetworkConnectionFound, so it has no setter of its own.
        /// </summary>
        public Boolean NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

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
            // Raising ShowValidationMessage here lets the view hide the message when it is set to
            // an empty string.
            set
            {
                SetProperty(ref validationMessage, value);
                OnPropertyChanged("ShowValidationMessage");
            }
        }

        /// <summary>
        /// True for any non-empty message, so clearing ValidationMessage at the start of a command
        /// hides an earlier error.
        /// </summary>
        public bool ShowValidationMessage
        {
            get { return !string.IsNullOrEmpty(ValidationMessage); }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }

        public AsyncCommand BackCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand AddFundsCommand { get; }
        public AsyncCommand ApplyRemovePromoCodeCommand { get; }
        public AsyncCommand JoinLeagueCommand { get; }
        /// <summary>
        /// Creates empty picker collections before any command can run, so bindings never see null
        /// lists. Each AsyncCommand wraps one private handler.
        /// </summary>
        public JoinPlayoffChallengeContestViewModel()
        {
            Title = "Join League";

            NumberOf200DollarTeamsToPurchaseOptions = new MvvmHelpers.ObservableRangeCollection<Lookup>();
            NumberOf35DollarTeamsToPurchaseOptions = new MvvmHelpers.ObservableRangeCollection<Lookup>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);

            BackCommand = new AsyncCommand(Back);
            RefreshCommand = new AsyncCommand(Refresh);
            AddFundsCommand = new AsyncCommand(AddFunds);
            ApplyRemovePromoCodeCommand = new AsyncCommand(ApplyRemovePromoCode);
            JoinLeagueCommand = new AsyncCommand(JoinLeague);
        }

        /// <summary>
        /// Reads the current network state before subscribing, so Refresh sees a value even if no
        /// change event ever fires. Disappearing must remove the handler again, or each appearance
        /// adds one more subscription.
        /// </summary>
        private async Task Appearing()
        {
            networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            await Refresh();
        }

        /// <summary>
        /// Unsubscribes the handler added in Appearing; it awaits nothing.
        /// </summary>
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Writes the field directly. True only for full internet access; any other NetworkAccess
        /// value counts as offline.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }

        /// <summary>
        /// The order is fixed: network check, then location, then the server-side geolocation
        /// check, and only then the one-time purchase data load. A failed location step returns
        /// before the form is shown. A rejected geolocation check sends the user back one page.
        /// </summary>
        private async Task Refresh()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            IsBusy = true;

            // GetGeolocationInfo returns false only when an exception was raised and already
            // reported to the user, so this branch just switches the page to the message-only
            // view.
            if(await GetGeolocationInfo())
            {
                // Reached when the lookup ran without error but neither the last known nor a fresh
                // location was available.
                if (geoLocationInfo == null)
                {
                    string geoLocationMessage = "CALMEDOR are unable to detect your location. " +
                        "You will be unable to make a deposit or register for a league until we are able to detect that you are not currently " +
                        "in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";

                    await Application.Current.MainPage.DisplayAlert("Location not detected", geoLocationMessage, "OK");

                    ShowLocationNotAvilableMessageOnly = true;
                    return;
                }
                else
                {
                    // Sends the session ID with longitude and latitude to the web API, which
                    // decides whether the user may take part from that location.
                    ResponseModel geoCheckResponse = await CALMEDORWebAPIService.GeolocationCheck(new GeolocationCheckInputModel(App.sessionID, geoLocationInfo.Longitude, geoLocationInfo.Latitude));

                    if (!geoCheckResponse.Status)
                    {
                        await Application.Current.MainPage.DisplayAlert("Geolocation Check Failed", geoCheckResponse.Message, "Ok");

                        await Shell.Current.GoToAsync("..");
                        return;
                    }
                }
            }
            else
            {
                ShowLocationNotAvilableMessageOnly = true;
                return;
            }

            if (firstLoad)
            {
                // Contest purchase view model
                ResponseModel contestPurchaseResponse = await CALMEDORWebAPIService.GetPlayoffChallengeContestsPurchaseInfoVM(new PlayoffChallengeContestsPurchaseRequestInputModel(App.sessionID));
                // Data arrives as a JObject and is turned into the typed purchase view model; on
                // failure the user sees the server message and the model is left as it was.
                if (contestPurchaseResponse.Status)
                {
                    JObject t = (JObject)contestPurchaseResponse.Data;
                    ContestsPurchaseViewModel = t.ToObject<PlayoffChallengeContestsPurchaseViewModel>();
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Request Failed", contestPurchaseResponse.Message, "Ok");
                }

                NumberOf200DollarTeamsToPurchaseOptions.Clear();
                NumberOf35DollarTeamsToPurchaseOptions.Clear();
                // Offers counts 0 through 10, each only while it is below the unowned total.
                // Example: NumUnowned200DollarContestTeams = 3 gives options 0, 1, 2; a total of 0
                // gives an empty list.
                for (int teamsForPurchase = 0; teamsForPurchase <= 10; teamsForPurchase++)
                {
                    if (ContestsPurchaseViewModel.NumUnowned200DollarContestTeams > teamsForPurchase)
                    {
                        NumberOf200DollarTeamsToPurchaseOptions.Add(new Lookup(teamsForPurchase.ToString(), teamsForPurchase.ToString()));
                    }
                    if (ContestsPurchaseViewModel.NumUnowned35DollarContestTeams > teamsForPurchase)
                    {
                        NumberOf35DollarTeamsToPurchaseOptions.Add(new Lookup(teamsForPurchase.ToString(), teamsForPurchase.ToString()));
                    }
                }

                // Adds larger steps 20, 30, 40 and 50 under the same strict rule. Example: 25
                // unowned gives 0 to 10 and then 20, but not 30; 60 unowned gives 0 to 10 and then
                // 20, 30, 40, 50.
                for (int t = 20; t <= 50; t = t + 10)
                {
                    if (ContestsPurchaseViewModel.NumUnowned200DollarContestTeams > t)
                    {
                        NumberOf200DollarTeamsToPurchaseOptions.Add(new Lookup(t.ToString(), t.ToString()));
                    }
                    if (ContestsPurchaseViewModel.NumUnowned35DollarContestTeams > t)
                    {
                        NumberOf35DollarTeamsToPurchaseOptions.Add(new Lookup(t.ToString(), t.ToString()));
                    }
                }

                string selected200DollarDefaultOptionNumOfTeams = "0";
                string selected35DollarDefaultOptionNumOfTeams = "0";

                // If the join started from one of the two contest leagues, that contest's picker
                // defaults to one team and the other stays at zero.
                if (App.CurrentPlayoffChallengeContestJoinSettings.JoinInitiatedForPlayoffChallengeLeagueID == ContestsPurchaseViewModel.LeagueIDFor200DollarContest)
                {
                    selected200DollarDefaultOptionNumOfTeams = "1";
                }
                else if (App.CurrentPlayoffChallengeContestJoinSettings.JoinInitiatedForPlayoffChallengeLeagueID == ContestsPurchaseViewModel.LeagueIDFor35DollarContest)
                {
                    selected35DollarDefaultOptionNumOfTeams = "1";
                }

                // Only the label text depends on whether Divisional Round contests are on sale;
                // the option lists are built the same way either way.
                if (ContestsPurchaseViewModel.DRContestsOpenForSale)
                {
                    HowMany200DollarTeamsToPurchaseLabel = "How many $200 CALMEDOR Playoff Challenge Divisional Round teams would you like to purchase ($200 each)?";
                    HowMany35DollarTeamsToPurchaseLabel = "How many $35 CALMEDOR Playoff Challenge Divisional Round teams would you like to purchase ($35 each)?";
                }
                else
                {
                    HowMany200DollarTeamsToPurchaseLabel = "How many $200 CALMEDOR Playoff Challenge teams would you like to purchase ($200 each)?";
                    HowMany35DollarTeamsToPurchaseLabel = "How many $35 CALMEDOR Playoff Challenge teams would you like to purchase ($35 each)?";
                }

                // With nothing left to sell, the picker is hidden and its default goes back to
                // "0". Its option list is empty in that case, so no default is found below.
                if (ContestsPurchaseViewModel.NumUnowned200DollarContestTeams <= 0)
                {
                    selected200DollarDefaultOptionNumOfTeams = "0";
                    Display200DollarTeamsForSaleOption = false;
                }
                else
                {
                    Display200DollarTeamsForSaleOption = true;
                }

                if (ContestsPurchaseViewModel.NumUnowned35DollarContestTeams <= 0)
                {
                    selected35DollarDefaultOptionNumOfTeams = "0";
                    Display35DollarTeamsForSaleOption = false;
                }
                else
                {
                    Display35DollarTeamsForSaleOption = true;
                }

                // Looks up the default by ShortName. When no entry matches, for example with an
                // empty list, FirstOrDefault gives null and the selection is not set.
                var selected200DefaultOption = NumberOf200DollarTeamsToPurchaseOptions.Where(l => l.ShortName == selected200DollarDefaultOptionNumOfTeams).FirstOrDefault();
                var selected35DefaultOption = NumberOf35DollarTeamsToPurchaseOptions.Where(l => l.ShortName == selected35DollarDefaultOptionNumOfTeams).FirstOrDefault();

                // Assigning through the property rather than the field also copies the count into
                // ContestsPurchaseViewModel.
                if (selected200DefaultOption != null)
                {
                    NumberOf200DollarTeamsToPurchase = selected200DefaultOption;
                }
                if (selected35DefaultOption != null)
                {
                    NumberOf35DollarTeamsToPurchase = selected35DefaultOption;
                }

                firstLoad = false;
            }

            // Reached on every successful Refresh, including the ones after the first that skip
            // the data load.
            ShowJoinLeagueForm = true;

            IsBusy = false;
        }

        /// <summary>
        /// Works out how much the user is short and opens the deposit page with that amount filled
        /// in. Example: fee 235 and balance 100 give "135.00"; a balance of 300 is clamped to 0 and
        /// gives "0.00".
        /// </summary>
        private async Task AddFunds()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            decimal amountToDeposit = ContestsPurchaseViewModel.TotalPurchaseFee - ContestsPurchaseViewModel.UserAccountBalance;

            if (amountToDeposit < 0) { amountToDeposit = 0; }

            string navigationRoute = $"AddFundsPage?PrepopulatedDepositAmount={amountToDeposit.ToString("F2")}";

            await Shell.Current.GoToAsync(navigationRoute);
        }

        /// <summary>
        /// Toggles the promo code. If a manual code is already applied, it clears the code,
        /// description and discount. Otherwise it checks the entered code with the web API and
        /// stores what comes back.
        /// </summary>
        private async Task ApplyRemovePromoCode()
        {
            ValidationMessage = string.Empty;
            if (ContestsPurchaseViewModel.ManualPromoCodeApplied)
            {
                // Resetting the discount to 0 and the applied flag together returns the purchase
                // to its state before any manual code was applied.
                ContestsPurchaseViewModel.PromoCode = string.Empty;
                ContestsPurchaseViewModel.ManualPromoCodeDescription = string.Empty;
                ContestsPurchaseViewModel.AmountToReduceLeaguePriceWithPromoCodeApplied = 0.0M;
                ContestsPurchaseViewModel.ManualPromoCodeApplied = false;
            }
            else
            {
                string promoCodeToApply = ContestsPurchaseViewModel.PromoCode;

                // An empty code shows a toast and sends nothing to the server.
                if (string.IsNullOrEmpty(promoCodeToApply))
                {
                    DependencyService.Get<IMessage>().LongAlert("Enter promo code");
                    return;
                }

                // Validation is tied to the league the join started from, not to the counts chosen
                // in the pickers.
                PromoCodeValidationInputModel promoCodeValidationInputModel = new PromoCodeValidationInputModel(App.sessionID, App.CurrentPlayoffChallengeContestJoinSettings.JoinInitiatedForPlayoffChallengeLeagueID, promoCodeToApply);

                // Only the first code already on the purchase is sent along with the new one, so
                // the server can judge the two together.
                if (ContestsPurchaseViewModel.PromoCodesAppliedToThisPurchase.Count > 0)
                {
                    promoCodeValidationInputModel.OtherPromoCodeOnPurchase = ContestsPurchaseViewModel.PromoCodesAppliedToThisPurchase[0].PromoCode;
                }

                PromoCodeValidationResponse promoCodeValidationResponse = await CALMEDORWebAPIService.ValidatePromoCode(promoCodeValidationInputModel);

                if(promoCodeValidationResponse.IsValid)
                {
                    // Stores the code as returned by the server, together with its description and
                    // discount, then sets the applied flag.
                    ContestsPurchaseViewModel.PromoCode = promoCodeValidationResponse.PromoCode;
                    ContestsPurchaseViewModel.ManualPromoCodeDescription = promoCodeValidationResponse.PromoCodeDescription;
                    ContestsPurchaseViewModel.AmountToReduceLeaguePriceWithPromoCodeApplied = promoCodeValidationResponse.AmountToReduceLeaguePriceWithPromoCodeApplied;
                    ContestsPurchaseViewModel.ManualPromoCodeApplied = true;
                }
                else
                {
                    // An invalid code leaves the purchase unchanged and shows the server's reason
                    // through ValidationMessage.
                    ValidationMessage = promoCodeValidationResponse.InvalidReason;
                }
            }
        }

        /// <summary>
        /// Runs local validation, asks the user to confirm, then submits the purchase. On success
        /// it moves to the contest lobby and then to My Teams; on failure it shows the server
        /// message and stays on the page.
        /// </summary>
        private async Task JoinLeague()
        {
            ValidationMessage = string.Empty;
            ValidationResult result = ValidateJoinLeague();
            if (!result.IsValid)
            {
                ValidationMessage = result.ValidationFailureMessage;
                return;
            }

            string message = "Are you sure you want to complete this purchase?";
            bool userWantToContinue = await Application.Current.MainPage.DisplayAlert("Confirm Purchase", message, "Join", "Cancel");

            if (userWantToContinue)
            {
                // Counts are parsed again from the selected picker entries; a null selection or an
                // unparsable value counts as zero.
                int num200DollarTeamsToPurchase = 0;
                int num35DollarTeamsToPurchase = 0;

                if (NumberOf200DollarTeamsToPurchase != null)
                {
                    int.TryParse(NumberOf200DollarTeamsToPurchase.ShortName, out num200DollarTeamsToPurchase);
                }
                if (NumberOf35DollarTeamsToPurchase != null)
                {
                    int.TryParse(NumberOf35DollarTeamsToPurchase.ShortName, out num35DollarTeamsToPurchase);
                }

                string manualPromoCodeApplied = string.Empty;

                // The code is sent only when the applied flag is set and the trimmed code is not
                // blank; otherwise an empty string goes.
                if (ContestsPurchaseViewModel.ManualPromoCodeApplied && ContestsPurchaseViewModel.PromoCode.Trim() != string.Empty)
                {
                    // if promo is applied, we want to make sure this value is added
                    manualPromoCodeApplied = ContestsPurchaseViewModel.PromoCode.Trim();
                }

                // Text fields are trimmed before sending. The total fee is converted from decimal
                // to a whole number with Convert.ToInt32, which rounds any fractional part.
                ResponseModel joinPlayoffChallengeContestsResponse = await CALMEDORWebAPIService.JoinPlayoffChallengeContests(new JoinPlayoffChallengeContestsInputModel(
                    App.sessionID,
                    ContestsPurchaseViewModel.DRContestsOpenForSale,
                    num200DollarTeamsToPurchase,
                    num35DollarTeamsToPurchase,
                    TeamName.Trim(),
                    ContestsPurchaseViewModel.CoManagerAdded,
                    CoManagerName.Trim(),
                    CoManagerEmailAddress.Trim(),
                    Convert.ToInt32(ContestsPurchaseViewModel.TotalPurchaseFee), manualPromoCodeApplied));

                // Only a ResultCode of exactly 1 counts as success; any other code is handled as a
                // failure.
                if (joinPlayoffChallengeContestsResponse.ResultCode == 1)
                {
                    await Application.Current.MainPage.DisplayAlert("Success", joinPlayoffChallengeContestsResponse.Message, "Ok");

                    string route = "//ContestLobbyEntryPage";

                    // Goes to the lobby route first without animation, then on to the My Teams
                    // route.
                    await Shell.Current.GoToAsync(route, false);
                    await Shell.Current.GoToAsync($"//MyTeamsPage");
                    await Shell.Current.GoToAsync($"//MyTeamsPage");
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Join Failed", joinPlayoffChallengeContestsResponse.Message, "Ok");
                }
            }
        }

        /// <summary>
        /// Returns the first rule that fails, in this order: at least one team chosen, the $200
        /// limit, the $35 limit, team name, then the co-manager fields. Only the first message is
        /// shown.
        /// </summary>
        private ValidationResult ValidateJoinLeague()
        {
            int selected200DollarNumberOfTeams = 0;
            int selected35DollarNumberOfTeams = 0;

            if (NumberOf200DollarTeamsToPurchase != null)
            {
                int.TryParse(NumberOf200DollarTeamsToPurchase.ShortName, out selected200DollarNumberOfTeams);
            }

            if (NumberOf35DollarTeamsToPurchase != null)
            {
                int.TryParse(NumberOf35DollarTeamsToPurchase.ShortName, out selected35DollarNumberOfTeams);
            }

            // Both pickers at zero, or with no selection, fail before any limit is checked.
            if (selected200DollarNumberOfTeams == 0 && selected35DollarNumberOfTeams == 0)
            {
                return new ValidationResult(false, $"Enter the number of teams you would like to purchase.");
            }

            // The same limit checks run whether or not Divisional Round contests are open.
            if (ContestsPurchaseViewModel.DRContestsOpenForSale)
            {
                // Owned teams plus the new selection must not exceed the per-user maximum.
                // Example: 3 owned, 2 selected and a maximum of 4 gives 5 > 4, so it fails; 2
                // selected with 2 owned gives 4, which passes.
                if ((ContestsPurchaseViewModel.Num200DollarContestTeamsOwnedByUser + selected200DollarNumberOfTeams) > ContestsPurchaseViewModel.MaxTeamsPerUserIn200DollarContest)
                {
                    return new ValidationResult(false, $"You are not able to purchase an additional {selected200DollarNumberOfTeams.ToString()} teams in the $200 CALMEDOR Playoff Challenge. The maximum number of teams per user is {ContestsPurchaseViewModel.MaxTeamsPerUserIn200DollarContest.ToString()}. (Owned teams: {ContestsPurchaseViewModel.Num200DollarContestTeamsOwnedByUser.ToString()})");
                }
                else if ((ContestsPurchaseViewModel.Num35DollarContestTeamsOwnedByUser + selected35DollarNumberOfTeams) > ContestsPurchaseViewModel.MaxTeamsPerUserIn35DollarContest)
                {
                    return new ValidationResult(false, $"You are not able to purchase an additional {selected35DollarNumberOfTeams.ToString()} teams in the $35 CALMEDOR Playoff Challenge. The maximum number of teams per user is {ContestsPurchaseViewModel.MaxTeamsPerUserIn35DollarContest.ToString()}. (Owned teams: {ContestsPurchaseViewModel.Num35DollarContestTeamsOwnedByUser.ToString()})");
                }
            }
            else
            {
                if ((ContestsPurchaseViewModel.Num200DollarContestTeamsOwnedByUser + selected200DollarNumberOfTeams) > ContestsPurchaseViewModel.MaxTeamsPerUserIn200DollarContest)
                {
                    return new ValidationResult(false, $"You are not able to purchase an additional {selected200DollarNumberOfTeams.ToString()} teams in the $200 CALMEDOR Playoff Challenge. The maximum number of teams per user is {ContestsPurchaseViewModel.MaxTeamsPerUserIn200DollarContest.ToString()}. (Owned teams: {ContestsPurchaseViewModel.Num200DollarContestTeamsOwnedByUser.ToString()})");
                }
                else if ((ContestsPurchaseViewModel.Num35DollarContestTeamsOwnedByUser + selected35DollarNumberOfTeams) > ContestsPurchaseViewModel.MaxTeamsPerUserIn35DollarContest)
                {
                    return new ValidationResult(false, $"You are not able to purchase an additional {selected35DollarNumberOfTeams.ToString()} teams in the $35 CALMEDOR Playoff Challenge. The maximum number of teams per user is {ContestsPurchaseViewModel.MaxTeamsPerUserIn35DollarContest.ToString()}. (Owned teams: {ContestsPurchaseViewModel.Num35DollarContestTeamsOwnedByUser.ToString()})");
                }
            }

            // Checks the untrimmed name for null or empty; JoinLeague trims it only when it sends
            // the request.
            if (string.IsNullOrEmpty(TeamName))
            {
                return new ValidationResult(false, $"Team Name cannot be empty.");
            }

            // The co-manager name and email are required only when the CoManagerAdded option is
            // set on the purchase model.
            if (ContestsPurchaseViewModel.CoManagerAdded)
            {
                if (string.IsNullOrEmpty(CoManagerName) || string.IsNullOrEmpty(CoManagerEmailAddress))
                {
                    return new ValidationResult(false, $"Co-Manager name and email address cannot be empty when you have selected the Co-Manager option.");
                }
            }

            return new ValidationResult(true, "Valid");
        }

        /// <summary>
        /// Tries the last known location first and, if there is none, asks for a fresh fix with
        /// medium accuracy and a 30 second limit. It returns true even when both give null, leaving
        /// that case to Refresh. Any exception is shown to the user, and the method returns false.
        /// </summary>
        private async Task<bool> GetGeolocationInfo()
        {
            try
            {
                Location location = await Geolocation.GetLastKnownLocationAsync();

                // Stored even when null, so a location from an earlier call is not kept when the
                // lookup finds nothing.
                geoLocationInfo = location;

                if (geoLocationInfo == null)
                {
                    var request = new GeolocationRequest
                    {
                        DesiredAccuracy = GeolocationAccuracy.Medium,
                        Timeout = TimeSpan.FromSeconds(30)
                    };

                    location = await Geolocation.GetLocationAsync(request);
                    geoLocationInfo = location;
                }

                return true;
            }
            catch (Exception ex)
            {
                //Handle exception that may have occurred in geolocation code
                string geoLocationMessage = $"CALMEDOR are unable to detect your location. Contact admin with the following error: {ex.Message}";

                // Exception messages that contain "Denied" get the standard jurisdiction text
                // instead of the raw error text.
                if (ex.Message.IndexOf("Denied") > -1)
                {
                    geoLocationMessage = "CALMEDOR are unable to detect your location. " +
                        "You will be unable to make a deposit or register for a league until we are able to detect that you are not currently " +
                        "in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";

                }

                await Application.Current.MainPage.DisplayAlert("Location not detected", geoLocationMessage, "OK");
                return false;
            }
        }

        /// <summary>
        /// Goes back one level in the Shell navigation stack.
        /// </summary>
        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }
    }
}

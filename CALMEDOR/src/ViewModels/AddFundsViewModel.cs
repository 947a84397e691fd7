/*
 * Runs the deposit screen. When the page appears, it records network access and asks for a device
 * location. Only once a location is found does it load deposit settings and the account balance
 * from the web API, fill the picker lists and show the form. The deposit amount arrives as a Shell
 * query value, is rounded up to whole units, and can then be raised by buttons or cleared.
 * Submitting runs local field checks, then a server deposit check that may open a limit popup,
 * then sends an add-funds request built from either the saved card in the settings or the entered
 * card and billing fields. AddFunds reuses the location stored by Refresh, so it expects the form
 * to be reached only through a successful Refresh.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    // https://docs.microsoft.com/en-us/xamarin/xamarin-forms/app-fundamentals/shell/query-data#pass-multiple-query-parameters
    [QueryProperty(nameof(PrepopulatedDepositAmount), nameof(PrepopulatedDepositAmount))]
    public class AddFundsViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by Shell from the query parameter of the same name before Refresh reads it. Refresh
        /// passes it through Convert.ToDecimal, so null becomes 0 and a non-numeric string throws.
        /// </summary>
        public string PrepopulatedDepositAmount { get; set; }
        /// <summary>
        /// Picker sources. Refresh empties these four lists and refills them from the settings
        /// response each time the page appears.
        /// </summary>
        public ObservableRangeCollection<Lookup> States { get; set; }
        public ObservableRangeCollection<Lookup> Countries { get; set; }
        public ObservableRangeCollection<Lookup> CreditCardExpiryMonths { get; set; }
        public ObservableRangeCollection<Lookup> CreditCardExpiryYears { get; set; }
        /// <summary>
        /// Starts true so the offline indicator stays hidden until Appearing or the connectivity
        /// handler records the real state.
        /// </summary>
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound is computed from the same field, so its change has to
                // be raised by hand here.
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }
        public bool NetworkConnectionNotFound => !networkConnectionFound;
        /// <summary>
        /// Set when no location could be obtained. Refresh returns before loading settings in that
        /// case, so the form never becomes visible.
        /// </summary>
        private bool showLocationNotAvilableMessageOnly;
        public bool ShowLocationNotAvilableMessageOnly
        {
            get { return showLocationNotAvilableMessageOnly; }
            set { SetProperty(ref showLocationNotAvilableMessageOnly, value); }
        }

        private bool showAddFundsForm;
        /// <summary>
        /// Becomes true only when the settings response reports success.
        /// </summary>
        public bool ShowAddFundsForm
        {
            get { return showAddFundsForm; }
            set { SetProperty(ref showAddFundsForm, value); }
        }

        /// <summary>
        /// Turned off while a submission is in flight and turned back on at each failure or refusal
        /// exit of AddFunds. It is not restored on success because the page then navigates back.
        /// </summary>
        private bool enableAddFunds = true;
        public bool EnableAddFunds
        {
            get { return enableAddFunds; }
            set { SetProperty(ref enableAddFunds, value); }
        }

        private bool showDepositValidationMessage;
        public bool ShowDepositValidationMessage
        {
            get { return showDepositValidationMessage; }
            set { SetProperty(ref showDepositValidationMessage, value); }
        }
        /// <summary>
        /// Server settings: success flag and message, saved-card details, and the state, country
        /// and month lookup lists.
        /// </summary>
        private AddFundsSettings addFundsSettingsVM;
        public AddFundsSettings AddFundsSettingsVM
        {
            get { return addFundsSettingsVM; }
            set { SetProperty(ref addFundsSettingsVM, value); }
        }
        /// <summary>
        /// Formatted text, produced in Refresh from the balance response using the "C2" currency
        /// format.
        /// </summary>
        private string accountBalance;
        public string AccountBalance
        {
            get { return accountBalance; }
            set { SetProperty(ref accountBalance, value); }
        }
        private string depositButtonLabel = "Deposit";
        private string depositValidationMessage = string.Empty;
        public string DepositValidationMessage
        {
            get { return depositValidationMessage; }
            set { SetProperty(ref depositValidationMessage, value); }
        }
        private int depositAmount;
        public int DepositAmount
        {
            get { return depositAmount; }
            set 
            { 
                SetProperty(ref depositAmount, value);
                // DepositButtonLabel is derived from this value, so it is notified on every
                // change, whether from typing, increment or clear.
                OnPropertyChanged("DepositButtonLabel");
            }
        }
        /// <summary>
        /// Plain integer text with no grouping. For example, 1500 gives "Deposit $1500".
        /// </summary>
        public string DepositButtonLabel { get { return "Deposit $" + DepositAmount.ToString(); } }
        private int savedCreditCardDetailsRowHeight;
        /// <summary>
        /// 40 when a saved card exists and 0 otherwise, which collapses the saved-card row. The
        /// separator below uses 1 or 0 in the same way.
        /// </summary>
        public int SavedCreditCardDetailsRowHeight
        {
            get { return savedCreditCardDetailsRowHeight; }
            set { SetProperty(ref savedCreditCardDetailsRowHeight, value); }
        }

        private int savedCreditCardSeparatorRowHeight;
        public int SavedCreditCardSeparatorRowHeight
        {
            get { return savedCreditCardSeparatorRowHeight; }
            set { SetProperty(ref savedCreditCardSeparatorRowHeight, value); }
        }

        private bool savedCreditCardSelected;
        /// <summary>
        /// Refresh sets exactly one of these two flags from CCInfoFound. AddFunds checks this one
        /// first, so if both are true the saved card is used.
        /// </summary>
        public bool SavedCreditCardSelected
        {
            get { return savedCreditCardSelected; }
            set { SetProperty(ref savedCreditCardSelected, value); }
        }
        private bool newCreditCardSelected;
        public bool NewCreditCardSelected
        {
            get { return newCreditCardSelected; }
            set { SetProperty(ref newCreditCardSelected, value); }
        }

        private string firstName;
        public string FirstName
        {
            get { return firstName; }
            set { SetProperty(ref firstName, value); }
        }

        private string lastName;
        public string LastName
        {
            get { return lastName; }
            set { SetProperty(ref lastName, value); }
        }
        private string address;
        public string Address
        {
            get { return address; }
            set { SetProperty(ref address, value); }
        }

        private string address2;
        public string Address2
        {
            get { return address2; }
            set { SetProperty(ref address2, value); }
        }

        private string city;
        public string City
        {
            get { return city; }
            set { SetProperty(ref city, value); }
        }

        /// <summary>
        /// Checked through its backing field in ValidateAddFunds. AddFunds sends its ShortName for
        /// a new card.
        /// </summary>
        private Lookup state;
        public Lookup State
        {
            get { return state; }
            set { SetProperty(ref state, value); }
        }

        private Lookup country;
        public Lookup Country
        {
            get { return country; }
            set { SetProperty(ref country, value); }
        }

        private string zip;
        public string Zip
        {
            get { return zip; }
            set { SetProperty(ref zip, value); }
        }

        /// <summary>
        /// May contain dashes. Both validation and submission remove them before matching the card
        /// type and sending.
        /// </summary>
        private string cardNumber;
        public string CardNumber
        {
            get { return cardNumber; }
            set { SetProperty(ref cardNumber, value); }
        }

        private Lookup creditCardExpiryMonth;
        public Lookup CreditCardExpiryMonth
        {
            get { return creditCardExpiryMonth; }
            set { SetProperty(ref creditCardExpiryMonth, value); }
        }

        /// <summary>
        /// Chosen from the list Refresh builds for the current year onward. AddFunds sends its
        /// ShortName as the expiry year.
        /// </summary>
        private Lookup creditCardExpiryYear;
        public Lookup CreditCardExpiryYear
        {
            get { return creditCardExpiryYear; }
            set { SetProperty(ref creditCardExpiryYear, value); }
        }

        private string validationMessage;
        public string ValidationMessage
        {
            get { return validationMessage; }
            set
            {
                SetProperty(ref validationMessage, value);
                // Both dependent properties read ValidationMessage, so they are re-raised whenever
                // it changes.
                OnPropertyChanged("ShowValidationMessage");
                OnPropertyChanged("ValidationRowHeight");
            }
        }
        public bool ShowValidationMessage => !string.IsNullOrEmpty(ValidationMessage);
        /// <summary>
        /// 40 when there is a message, otherwise 0, so the message row takes no space while it is
        /// empty.
        /// </summary>
        public int ValidationRowHeight 
        {
            get
            {
                if(!string.IsNullOrEmpty(ValidationMessage))
                {
                    return 40;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Written by GetGeolocationInfo and read by Refresh and AddFunds for the coordinates sent
        /// to the server.
        /// </summary>
        private Location geoLocationInfo;
        public AsyncCommand PageAppearingCommand { get; }
        public Command PageDisappearingCommand { get; }
        public AsyncCommand AddFundsBackCommand { get; }
        public Command<string> IncrementDepositAmountCommand { get; }
        public AsyncCommand AddFundsCommand { get; }
        public AsyncCommand ClearDepositAmountCommand { get; }
        /// <summary>
        /// The collections are created once here. Refresh only clears and refills them, so bindings
        /// keep the same instances.
        /// </summary>
        public AddFundsViewModel()
        {
            Title = "Add Funds";
            States = new ObservableRangeCollection<Lookup>();
            Countries = new ObservableRangeCollection<Lookup>();
            CreditCardExpiryMonths = new ObservableRangeCollection<Lookup>();
            CreditCardExpiryYears = new ObservableRangeCollection<Lookup>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new Command(Disappearing);
            AddFundsBackCommand = new AsyncCommand(Back);
            IncrementDepositAmountCommand = new Command<string>(IncrementDepositAmount);
            AddFundsCommand = new AsyncCommand(AddFunds);
            ClearDepositAmountCommand = new AsyncCommand(ClearDepositAmount);
        }
        async Task Appearing()
        {
            // Records the current access, then subscribes so later changes keep the flag current.
            // Disappearing must remove the same handler.
            networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            await Refresh();
        }
        private void Disappearing()
        {
            // Appearing subscribes again on every visit, so without this removal handlers would
            // pile up and keep running after the page is gone.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Any access level other than full Internet, including local-only or constrained access,
        /// counts as no connection.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
                return;
            }

            networkConnectionFound = false;
        }
        async Task Refresh()
        {
            // GetGeolocationInfo returns false only after an exception, and it has already shown
            // an alert then. It returns true even when no fix was found, so the null case gets its
            // own alert here.
            if(await GetGeolocationInfo())
            {
                if(geoLocationInfo == null)
                {
                    string alertMessage = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                    await App.Current.MainPage.DisplayAlert("Location not detected", alertMessage, "OK");
                    ShowLocationNotAvilableMessageOnly = true;
                    return;
                }
            }
            else
            {
                ShowLocationNotAvilableMessageOnly = true;
                return;
            }

            // Example: a query value of "12.30" becomes 12.30m, and Math.Ceiling makes it 13.
            decimal prepopulatedDepositAmount = Convert.ToDecimal(PrepopulatedDepositAmount);

            // Round up deposit amount
            DepositAmount = Convert.ToInt32(Math.Ceiling(prepopulatedDepositAmount));
            // Resets every entry field on each appearance so values typed during an earlier visit
            // do not carry over.
            FirstName = string.Empty;
            LastName = string.Empty;
            Address = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = null;
            Country = null;
            Zip = string.Empty;
            CardNumber = string.Empty;
            ValidationMessage = string.Empty;
            // Cleared before AddRange below so repeated appearances do not duplicate entries.
            States.Clear();
            Countries.Clear();
            CreditCardExpiryMonths.Clear();
            CreditCardExpiryYears.Clear();

            // One input model, holding the session and coordinates, serves both the settings call
            // and the balance call.
            AddFundsInputModel inputModel = new AddFundsInputModel(App.sessionID, geoLocationInfo.Longitude, geoLocationInfo.Latitude);

            AddFundsSettingsVM = await CALMEDORWebAPIService.GetAddFundsSettings(inputModel);

            // The balance is fetched and shown whether or not the settings call succeeded. Data
            // must convert to decimal for the formatting.
            ResponseModel addFundsResponse = await CALMEDORWebAPIService.GetUserAccountBalance(inputModel);
            AccountBalance = Convert.ToDecimal(addFundsResponse.Data).ToString("C2");

            if (AddFundsSettingsVM.Status)
            {
                // A saved card shows its row and separator and is preselected. Otherwise both
                // collapse and the new-card entry is preselected.
                SavedCreditCardDetailsRowHeight = AddFundsSettingsVM.CCInfoFound ? 40 : 0;
                SavedCreditCardSeparatorRowHeight = AddFundsSettingsVM.CCInfoFound ? 1 : 0;
                SavedCreditCardSelected = AddFundsSettingsVM.CCInfoFound ? true : false;
                NewCreditCardSelected = !AddFundsSettingsVM.CCInfoFound ? true : false;
                States.AddRange(AddFundsSettingsVM.States);
                Countries.AddRange(AddFundsSettingsVM.Countries);
                CreditCardExpiryMonths.AddRange(AddFundsSettingsVM.CreditCardExpiryMonths);
                List<Lookup> creditCardExpiryYear = new List<Lookup>();
                // Add 20 years for the card to expire
                int year = DateTime.Now.Year;
                // Runs from 0 through 20 inclusive, giving 21 entries from the current year Y to
                // Y+20. Substring(2, 2) takes the last two digits of the four-digit year.
                for (int x = 0; x <= 20; x++)
                {
                    creditCardExpiryYear.Add(new Lookup((year + x).ToString().Substring(2, 2), (year + x).ToString()));
                }
                CreditCardExpiryYears.AddRange(creditCardExpiryYear);
                ShowAddFundsForm = true;
            }
            else
            {
                // A failed settings response shows the server's message and leaves the page
                // without showing the form.
                string alertMessage = AddFundsSettingsVM.Msg;
                await App.Current.MainPage.DisplayAlert("Warning", alertMessage, "OK");
                // Return back to the previous page
                await Shell.Current.GoToAsync("..");
            }
        }
        /// <summary>
        /// Setting through the property also updates the button label.
        /// </summary>
        async Task ClearDepositAmount()
        {
            DepositAmount = 0;
        }
        /// <summary>
        /// The view passes the increment as a string. Text that is not an integer is ignored.
        /// Example: 25 plus "50" gives 75. There is no cap here; the upper limit is enforced in
        /// ValidateAddFunds.
        /// </summary>
        void IncrementDepositAmount(string amount)
        {
            int depositAddAmount = 0;
            if (int.TryParse(amount, out depositAddAmount))
            {
                DepositAmount += depositAddAmount;
            }
        }

        /// <summary>
        /// The order is local checks, then the server deposit check, then building the request and
        /// sending it. Each refusal or failure exits early and restores the button where it had
        /// been disabled.
        /// </summary>
        async Task AddFunds()
        {
            ValidationResult validAddFunds = ValidateAddFunds();
            if (!validAddFunds.IsValid)
            {
                // Local failures appear as a platform toast through the dependency service. The
                // button has not been disabled yet, so there is nothing to restore.
                var messageAlert = DependencyService.Get<IMessage>();
                messageAlert.LongAlert(validAddFunds.ValidationFailureMessage);
                return;
            }

            // Disable the add funds button
            EnableAddFunds = false;
            // Disabling comes before the first await so a second tap cannot start a parallel
            // submission while the server check runs.
            DepositValidationMessage = "Validating deposit. Please wait.";
            ShowDepositValidationMessage = true;

            // Validate deposit
            ValidateDeposit validateDepositResponse = await CALMEDORWebAPIService.ValidateDeposit(new ValidateDepositInputModel() 
            { 
                SessionID = App.sessionID,
                DepositAmount = DepositAmount,
                DepositLocationLatitude = geoLocationInfo.Latitude,
                DepositLocationLongitude = geoLocationInfo.Longitude
            });

            if (validateDepositResponse.Status)
            {
                // A successful check can still refuse the deposit. Only a successful check that
                // allows the deposit falls through to building the request.
                if (!validateDepositResponse.ValidationResult.AllowDeposit)
                {
                    DepositValidationMessage = "";
                    ShowDepositValidationMessage = false;
                    // The popup gets its own view model carrying the whole validation response for
                    // display.
                    DepositLimitPopup depositLimitPopup = new DepositLimitPopup();
                    DepositLimitPopupViewModel vm = new DepositLimitPopupViewModel();
                    vm.ValidateDepositObject = validateDepositResponse;
                    depositLimitPopup.BindingContext = vm;
                    await PopupNavigation.Instance.PushAsync(depositLimitPopup);
                    // Waits until the popup is dismissed, so the button comes back only after the
                    // user has closed it.
                    await depositLimitPopup.PopupClosedTask;
                    // Enable the add funds button
                    EnableAddFunds = true;
                    return;
                }
            }
            else
            {
                // Enable the add funds button
                EnableAddFunds = true;
                // A failed check shows the server's message inline rather than in an alert.
                DepositValidationMessage = validateDepositResponse.Message;
                ShowDepositValidationMessage = true;
                return;
            }

            AddFundsInputModel input = new AddFundsInputModel();

            input.SessionID = App.sessionID;
            input.DepositAmount = DepositAmount.ToString();
            input.Latitude = geoLocationInfo.Latitude;
            input.Longitude = geoLocationInfo.Longitude;
            // The state is taken from the server's validation result rather than from the billing
            // address.
            input.DepositState = validateDepositResponse.UsersLocatedInState;

            // A saved card sends only the details held in the settings response, and no billing
            // fields. Its expiry year is prefixed with "20", so "27" becomes "2027".
            if (SavedCreditCardSelected)
            {
                input.CCType = AddFundsSettingsVM.CardType;
                input.CCNumber = AddFundsSettingsVM.CardNumber;
                input.CCExpiryMonth = AddFundsSettingsVM.CardExpiryMonth;
                input.CCExpiryYear = $"20{AddFundsSettingsVM.CardExpiryYear}";
            }
            else if(NewCreditCardSelected)
            {
                // Example: "1234-5678" becomes "12345678". The type is recomputed from this same
                // string, so it matches the number sent.
                input.CCNameOnCard = $"{FirstName} {LastName}";
                string formattedCardNumber = CardNumber.Replace("-", "");
                string creditCardType = GetCreditCardType(formattedCardNumber);
                input.CCType = creditCardType;
                input.CCNumber = formattedCardNumber;
                // These read the backing fields. ValidateAddFunds has already rejected nulls on
                // the new-card path.
                input.CCExpiryMonth = creditCardExpiryMonth.ShortName;
                input.CCExpiryYear = creditCardExpiryYear.ShortName;
                input.BillingAddress = Address;
                input.BillingCity = City;
                input.BillingStateProv = State.ShortName;
                input.BillingCountry = Country.ShortName;
                input.BillingZIP = Zip;
            }

            // Clear valadition message
            ValidationMessage = string.Empty;
            // Clearing the old message first means only this attempt's outcome can show.
            ResponseModel response = await CALMEDORWebAPIService.AddFunds(input);
            if (response.Status)
            {                
                // Success confirms with an alert and pops back one level.
                string newBalanceValue = $"{response.Data:C}";
                string segueAlertMessage = "Success! Thanks for adding funds.";
                await App.Current.MainPage.DisplayAlert("Funds Added", segueAlertMessage, "OK");
                await Shell.Current.GoToAsync("..");
            }
            else
            {
                // Failure shows the message both as an alert and inline, then re-enables
                // submission and hides the progress text.
                string alertMessage = response.Message;
                await App.Current.MainPage.DisplayAlert("Operation Failed", alertMessage, "OK");
                ValidationMessage = response.Message;

                // Enable the add funds button
                EnableAddFunds = true;
                DepositValidationMessage = string.Empty;
                ShowDepositValidationMessage = false;
            }

        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned. The amount limit is
        /// inclusive, so 10000 passes and 10001 fails.
        /// </summary>
        ValidationResult ValidateAddFunds()
        {
            if(DepositAmount > 10000)
            {
                return new ValidationResult(false, "The maximum deposit amount in one transaction is $10,000");
            }
            // validate new credit card fields
            if (!SavedCreditCardSelected && NewCreditCardSelected)
            {
                if (string.IsNullOrWhiteSpace(FirstName))
                {
                    return new ValidationResult(false, "First Name is required.");
                }
                if (string.IsNullOrWhiteSpace(LastName))
                {
                    return new ValidationResult(false, "Last Name is required.");
                }
                if (string.IsNullOrWhiteSpace(CardNumber))
                {
                    return new ValidationResult(false, "Card Number is required.");
                }
                // Uses the same dash removal as AddFunds so the type checked here is the one that
                // will be sent.
                string formattedCardNumber = CardNumber.Replace("-", "");
                string creditCardType = GetCreditCardType(formattedCardNumber);
                // An unrecognised card number is reported whatever the address holds, so an
                // invalid type never reaches the request.
                if(creditCardType == "invalid")
                {
                    return new ValidationResult(false, "Card Number is invalid.");
                }
                if (string.IsNullOrWhiteSpace(Address))
                {
                    return new ValidationResult(false, "Address is required.");
                }
                if (string.IsNullOrWhiteSpace(City))
                {
                    return new ValidationResult(false, "City is required.");
                }
                // Reads the backing fields, which hold the same values as the bound properties.
                if (state == null)
                {
                    return new ValidationResult(false, "State is required.");
                }
                if (country == null)
                {
                    return new ValidationResult(false, "Country is required.");
                }
                if (string.IsNullOrWhiteSpace(Zip))
                {
                    return new ValidationResult(false, "Zip is required.");
                }
                if (creditCardExpiryMonth == null)
                {
                    return new ValidationResult(false, "Credit card expiration month is required.");
                }
                if (creditCardExpiryYear == null)
                {
                    return new ValidationResult(false, "Credit card expiration year is required.");
                }
            }
            return new ValidationResult(true, "Valid");
        }
        /// <summary>
        /// Tests the patterns in the order written and returns the first match's label, or
        /// "invalid" if none match. The input must be digits only: callers remove dashes, but
        /// spaces or other separators make every pattern fail.
        /// </summary>
        public string GetCreditCardType(string CreditCardNumber)
        {
            // A leading 4 with 13 or 16 digits in total.
            System.Text.RegularExpressions.Regex regVisa = new System.Text.RegularExpressions.Regex("^4[0-9]{12}(?:[0-9]{3})?$");
            // Prefix 51 through 55 with 16 digits in total.
            System.Text.RegularExpressions.Regex regMCard = new System.Text.RegularExpressions.Regex("^5[1-5][0-9]{14}$");
            // Prefix 34 or 37 with 15 digits in total.
            System.Text.RegularExpressions.Regex regAmex = new System.Text.RegularExpressions.Regex("^3[47][0-9]{13}$");
            // Prefix 300 through 305, or 36, 38 or 39, with 14 digits in total.
            System.Text.RegularExpressions.Regex regDinClub = new System.Text.RegularExpressions.Regex("^3(?:0[0-5]|[68][0-9])[0-9]{11}$");
            // Prefix 6011 or 65 with 16 digits in total.
            System.Text.RegularExpressions.Regex regDiscover = new System.Text.RegularExpressions.Regex("^6(?:011|5[0-9]{2})[0-9]{12}$");
            // Prefix 2131 or 1800 with 15 digits, or 35 with 16 digits in total.
            System.Text.RegularExpressions.Regex regJCB = new System.Text.RegularExpressions.Regex("^(?:2131|1800|35\\d{3})\\d{11}$");

            if (regVisa.IsMatch(CreditCardNumber))
                return "VISA";
            else if (regMCard.IsMatch(CreditCardNumber))
                return "MC";
            else if (regAmex.IsMatch(CreditCardNumber))
                return "AMEX";
            else if (regDinClub.IsMatch(CreditCardNumber))
                return "DINERS";
            else if (regDiscover.IsMatch(CreditCardNumber))
                return "DISC";
            else if (regJCB.IsMatch(CreditCardNumber))
                return "JCB";
            else
                return "invalid";

        }

        /// <summary>
        /// Tries the cached last-known location first and asks for a fresh fix only when none is
        /// cached. The fix request uses medium accuracy and a 30-second timeout. It returns true
        /// even if both give null and returns false only after an exception and its alert.
        /// </summary>
        async Task<bool> GetGeolocationInfo()
        {
            try
            {
                geoLocationInfo = await Geolocation.GetLastKnownLocationAsync();
                // Try to retrieve the grographic location if location is null
                if (geoLocationInfo == null)
                {
                    geoLocationInfo = await Geolocation.GetLocationAsync(new GeolocationRequest() 
                    { DesiredAccuracy = GeolocationAccuracy.Medium, Timeout = TimeSpan.FromSeconds(30) });
                }

                return true;
            }
            catch (Exception ex)
            {
                string alertMessage = $"CALMEDOR are unable to detect your location. Contact admin with the following error: {ex.Message}";

                // A case-sensitive search: any exception message containing "Denied" replaces the
                // detailed error text with the standard notice.
                if(ex.Message.IndexOf("Denied") > -1)
                {
                    alertMessage = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                }

                // Unable to get location
                await App.Current.MainPage.DisplayAlert("Location not detected", alertMessage, "OK");
                return false;
            }
        }

        async Task Back()
        {
            // ".." pops the current page off the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }
    }
}

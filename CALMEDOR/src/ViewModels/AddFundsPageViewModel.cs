/*
 * Runs a deposit screen. On appearing it reads the device location, and only when one is found it
 * loads deposit settings and the account balance, fills the state, country and expiry pickers, and
 * preselects the saved card or a new card. Adding funds first checks the form locally, then has
 * the service validate the deposit at the stored coordinates. A refused deposit opens a limit
 * popup; otherwise the saved card or the entered card and billing address are posted. The location
 * captured during appearing is read again by AddFunds, so AddFunds depends on that step having
 * stored a non-null location.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Services;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;


namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(PrepopulatedDepositAmount), nameof(PrepopulatedDepositAmount))]
[INotifyPropertyChanged]
public partial class AddFundsPageViewModel : BaseViewModel
{
    /// <summary>
    /// Serves four calls: the add-funds settings, the account balance, the deposit validation and
    /// the deposit itself.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;
    private readonly ILocationService locationService;

    /// <summary>
    /// Comes from the navigation query parameter of the same name and is read once in
    /// AppearingAsync.
    /// </summary>
    public string PrepopulatedDepositAmount { get; set; }

    [ObservableProperty]
    int geolocationInfoAvailableMode = -1;

    [ObservableProperty]
    int depositAmount;

    [ObservableProperty]
    string accountBalance;

    [ObservableProperty]
    string depositButtonLabel = "Deposit";

    [ObservableProperty]
    string depositValidationMessage = string.Empty;

    [ObservableProperty]
    string firstName;

    [ObservableProperty]
    string lastName;

    [ObservableProperty]
    string address;

    [ObservableProperty]
    string address2;

    [ObservableProperty]
    string city;

    [ObservableProperty]
    string zip;

    [ObservableProperty]
    string cardNumber;

    [ObservableProperty]
    bool enableAddFunds = true;

    [ObservableProperty]
    string validationMessage;

    [ObservableProperty]
    bool cCInfoFound;

    /// <summary>
    /// Set to 40 when the settings report a saved card and to 0 otherwise; the separator row below
    /// uses 1 and 0 in the same way.
    /// </summary>
    [ObservableProperty]
    int savedCreditCardDetailsRowHeight = 0;

    [ObservableProperty]
    int savedCreditCardSeparatorRowHeight = 0;

    [ObservableProperty]
    bool savedCreditCardSelected;

    [ObservableProperty]
    bool newCreditCardSelected;

    [ObservableProperty]
    bool showDepositValidationMessage;

    [ObservableProperty]
    Lookup state;

    [ObservableProperty]
    Lookup country;

    [ObservableProperty]
    Lookup creditCardExpiryMonth;

    [ObservableProperty]
    Lookup creditCardExpiryYear;

    [ObservableProperty]
    ObservableCollection<Lookup> states = new ObservableCollection<Lookup>();

    [ObservableProperty]
    ObservableCollection<Lookup> countries = new ObservableCollection<Lookup>();

    [ObservableProperty]
    ObservableCollection<Lookup> creditCardExpiryMonths = new ObservableCollection<Lookup>();

    [ObservableProperty]
    ObservableCollection<Lookup> creditCardExpiryYears = new ObservableCollection<Lookup>();

    [ObservableProperty]
    AddFundsSettings addFundsSettingsVM;

    /// <summary>
    /// Stored by GetGeolocationInfo. Its coordinates go with the settings request and again with
    /// both the deposit validation and the deposit.
    /// </summary>
    Microsoft.Maui.Devices.Sensors.Location geoLocationInfo;

    public AddFundsPageViewModel(IFFPCWebService calmedorWebService, ILocationService locationService)
    {
        this.calmedorWebService = calmedorWebService;
        this.locationService = locationService;
    }

    [RelayCommand]
    private async Task AppearingAsync()
    {
        // A false result covers both a null location and a thrown error. Only the error path has
        // already shown an alert by the time control returns here.
        bool geoLocationDetected = await this.GetGeolocationInfo();

        if (geoLocationDetected)
        {
            if (geoLocationInfo == null)
            {
                string msg = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                await App.Current.Windows[0].Page.DisplayAlert("Location not detected", msg, "OK");
                GeolocationInfoAvailableMode = 0;
                return;
            }
        }
        else
        {
            GeolocationInfoAvailableMode = 0;
            return;
        }

        GeolocationInfoAvailableMode = 1;

        // Convert.ToDecimal turns a null string into 0. Any fraction is rounded up to whole units,
        // so "12.10" becomes 13.
        decimal convertedPrepopDepositAmount = System.Convert.ToDecimal(this.PrepopulatedDepositAmount);
        this.DepositAmount = System.Convert.ToInt32(Math.Ceiling(convertedPrepopDepositAmount));

        // Clears the card and billing fields and the picker lists, so each appearance of the page
        // starts with an empty form.
        this.FirstName = string.Empty;
        this.LastName = string.Empty;
        this.Address = string.Empty;
        this.Address2 = string.Empty;
        this.City = string.Empty;
        this.State = null;
        this.Country = null;
        this.Zip = string.Empty;
        this.CardNumber = string.Empty;
        this.ValidationMessage = string.Empty;

        this.States.Clear();
        this.Countries.Clear();
        this.CreditCardExpiryMonths.Clear();
        this.CreditCardExpiryYears.Clear();

        // The settings request carries the session and the coordinates, while the balance request
        // below sends the session only.
        AddFundsInputModel vm = new AddFundsInputModel(SiteSettings.SessionID, geoLocationInfo.Longitude, geoLocationInfo.Latitude);

        AddFundsSettings settings = await this.calmedorWebService.GetAddFundsSettings(vm);
        this.AddFundsSettingsVM = settings;

        var accountBalance = await calmedorWebService.GetUserAccountBalance(new AddFundsInputModel(SiteSettings.SessionID));

        decimal balance;

        // The balance data is parsed through its string form and formatted with "C2", which uses
        // the current culture's currency format with two decimals. Any text that does not parse as
        // a decimal shows as "$0".
        if (decimal.TryParse(accountBalance.Data.ToString(), out balance))
            AccountBalance = balance.ToString("C2");
        else
            AccountBalance = "$0";
        

        // A false status means deposits cannot be made now. The service message is shown and the
        // page navigates back.
        if (this.AddFundsSettingsVM.Status)
        {
            this.SavedCreditCardDetailsRowHeight = this.AddFundsSettingsVM.CCInfoFound ? 40 : 0;
            this.SavedCreditCardSeparatorRowHeight = this.AddFundsSettingsVM.CCInfoFound == true ? 1 : 0;
            this.SavedCreditCardSelected = this.AddFundsSettingsVM.CCInfoFound;
            this.NewCreditCardSelected = !this.AddFundsSettingsVM.CCInfoFound;
            // New collections are assigned rather than refilled, so the generated properties raise
            // change notifications for the pickers.
            this.States = new ObservableCollection<Lookup>(this.AddFundsSettingsVM.States);
            this.Countries = new ObservableCollection<Lookup>(this.AddFundsSettingsVM.Countries);
            this.CreditCardExpiryMonths = new ObservableCollection<Lookup>(this.AddFundsSettingsVM.CreditCardExpiryMonths);

            List<Lookup> ccExpiryYears = new List<Lookup>();
            // Builds 21 expiry years, from the current year through twenty years later. Each entry
            // carries the year's last two digits, taken from characters two and three of the
            // four-digit string, together with the full four-digit year.
            int currentYear = DateTime.Now.Year;

            for (int i = 0; i <= 20; i++)
            {
                ccExpiryYears.Add(new Lookup((currentYear + i).ToString().Substring(2, 2), (currentYear + i).ToString()));
            }

            this.CreditCardExpiryYears = new ObservableCollection<Lookup>(ccExpiryYears);
        }
        else
        {
            string msg = this.AddFundsSettingsVM.Msg;
            await App.Current.Windows[0].Page.DisplayAlert("Warning", msg, "OK");
            await Shell.Current.GoToAsync("..");
        }
    }

    [RelayCommand]
    private async Task IncrementDepositAmount(string amount)
    {
        // Text that does not parse as an integer leaves the amount unchanged. Any parsed value is
        // added as is, including a negative one.
        int incValue = 0;

        if (int.TryParse(amount, out incValue))
        {
            this.DepositAmount += incValue;
        }
    }

    [RelayCommand]
    private async Task ClearDepositAmount()
    {
        // Setting the amount to 0 here still lets ValidateAddFunds pass, because it only rejects
        // amounts above 10000.
        this.DepositAmount = 0;
    }

    [RelayCommand]
    private async Task AddFunds()
    {
        // A failed local check is shown as a long toast through the IMessage dependency service,
        // and nothing is sent.
        ValidationResult validationResult = ValidateAddFunds();

        if (!validationResult.IsValid)
        {
            DependencyService.Get<IMessage>().LongAlert(validationResult.ValidationFailureMessage);
            return;
        }

        // Stays false while the requests run. It is set back to true on each early exit and on
        // failure, but not after success, because the page then navigates away.
        EnableAddFunds = false;
        this.DepositValidationMessage = "Validating deposit. Please wait.";
        this.ShowDepositValidationMessage = true;

        ValidateDepositInputModel validateDepositInputModel = new ValidateDepositInputModel
        {
            SessionID = SiteSettings.SessionID,
            DepositAmount = this.DepositAmount,
            DepositLocationLatitude = geoLocationInfo.Latitude,
            DepositLocationLongitude = geoLocationInfo.Longitude
        };

        // The validation uses the coordinates stored during AppearingAsync. The response also
        // carries the state used for the deposit below.
        ValidateDeposit validateDepositResponse = await calmedorWebService.ValidateDeposit(validateDepositInputModel);

        if (validateDepositResponse.Status)
        {
            // The service answered but refused the deposit. The limit popup gets the full
            // response, this method waits until the popup closes, and then it returns without
            // charging.
            if (!validateDepositResponse.ValidationResult.AllowDeposit)
            {
                this.DepositValidationMessage = "";
                this.ShowDepositValidationMessage = false;
                var vm = new DepositLimitPopupViewModel(calmedorWebService);
                vm.ValidateDepositObject = validateDepositResponse;
                DepositLimitPopup modalPage = new DepositLimitPopup(vm);
                await MopupService.Instance.PushAsync(modalPage);

                await modalPage.PopupClosedTask;
                EnableAddFunds = true;
                return;
            }
        }
        else
        {
            // A failed validation call shows the service message inline and leaves the form
            // editable.
            this.EnableAddFunds = true;
            this.DepositValidationMessage = validateDepositResponse.Message;
            this.ShowDepositValidationMessage = true;
            return;
        }

        AddFundsInputModel addFundsVM = new AddFundsInputModel();
        addFundsVM.SessionID = SiteSettings.SessionID;
        addFundsVM.DepositAmount = this.DepositAmount.ToString();
        addFundsVM.Latitude = geoLocationInfo.Latitude;
        addFundsVM.Longitude = geoLocationInfo.Longitude;
        // The deposit state is taken from the validation response, not from the billing address
        // the user entered.
        addFundsVM.DepositState = validateDepositResponse.UsersLocatedInState;

        // Exactly one branch applies when one of the two card flags is set. If neither flag is
        // set, the request goes out without card details.
        if (SavedCreditCardSelected)
        {
            addFundsVM.CCType = AddFundsSettingsVM.CardType;
            addFundsVM.CCNumber = AddFundsSettingsVM.CardNumber;
            addFundsVM.CCExpiryMonth = AddFundsSettingsVM.CardExpiryMonth;
            // The saved card's year has "20" put in front to form a four-digit year, for example
            // "27" becomes "2027".
            addFundsVM.CCExpiryYear = "20" + AddFundsSettingsVM.CardExpiryYear;
        }
        else if (NewCreditCardSelected)
        {
            addFundsVM.CCNameOnCard = this.FirstName + " " + this.LastName;
            // Dashes are removed here as they are in ValidateAddFunds, so the detected type
            // matches the number that passed validation.
            string strippedCCNumber = this.CardNumber.Replace("-", "");
            string ccType = GetCreditCardType(strippedCCNumber);
            addFundsVM.CCType = ccType;
            addFundsVM.CCNumber = strippedCCNumber;
            // These lookups are non-null here, because ValidateAddFunds required them under the
            // same new-card condition.
            addFundsVM.CCExpiryMonth = this.CreditCardExpiryMonth.ShortName;
            addFundsVM.CCExpiryYear = this.CreditCardExpiryYear.ShortName;
            addFundsVM.BillingAddress = this.Address;
            addFundsVM.BillingCity = this.City;
            addFundsVM.BillingStateProv = this.State.ShortName;
            addFundsVM.BillingCountry = this.Country.ShortName;
            addFundsVM.BillingZIP = this.Zip;
        }

        this.ValidationMessage = string.Empty;

        ResponseModel response = await this.calmedorWebService.AddFunds(addFundsVM);

        // On success an alert is shown and the page navigates back, while the button stays
        // disabled.
        if (response.Status)
        {
            string msg = "Success! Thanks for adding funds.";
            await App.Current.Windows[0].Page.DisplayAlert("Funds Added", msg, "OK");
            await Shell.Current.GoToAsync("..");
        }
        else
        {
            // The failure message is shown twice, once in an alert and once in the inline
            // validation text, and the button is enabled again.
            string msg = response.Message;
            await App.Current.Windows[0].Page.DisplayAlert("Operation Failed", msg, "OK");
            this.ValidationMessage = response.Message;
            EnableAddFunds = true;
            this.DepositValidationMessage = string.Empty;
            this.ShowDepositValidationMessage = false;
        }
    }

    [RelayCommand]
    private async Task Back()
    {
        await Shell.Current.GoToAsync("..");
    }

    private async Task<bool> GetGeolocationInfo()
    {
        try
        {
            // A null location yields false with no alert. Only an exception produces a message.
            geoLocationInfo = await this.locationService.GetLocationAsync();

            if (geoLocationInfo is null)
                return false;
            else
                return true;
        }
        catch (Exception ex)
        {
            // The default message adds the exception text to an instruction to email support.
            string msg = "We are unable to detect your location. Please email support@company.example with the following error: " + ex.Message;

            // The search for "Denied" is case-sensitive. When it matches, the jurisdiction message
            // replaces the generic text.
            if (ex.Message.IndexOf("Denied") > -1)
                msg = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";

            await App.Current.Windows[0].Page.DisplayAlert("Location not detected", msg, "OK");

            return false;
        }
    }

    /// <summary>
    /// Checks run in order and the first failure is returned. The 10000 limit applies to both card
    /// choices, while the card and address fields are only checked when a new card is chosen.
    /// </summary>
    private ValidationResult ValidateAddFunds()
    {
        if (DepositAmount > 10000)
            return new ValidationResult(false, "The maximum deposit amount in one transaction is $10,000");

        if (!this.SavedCreditCardSelected && this.NewCreditCardSelected)
        {
            if (string.IsNullOrWhiteSpace(this.FirstName))
                return new ValidationResult(false, "First Name is required.");

            if (string.IsNullOrWhiteSpace(this.LastName))
                return new ValidationResult(false, "Last Name is required.");

            if (string.IsNullOrWhiteSpace(this.CardNumber))
                return new ValidationResult(false, "Card Number is required.");
            else
            {
                string strippedCCNumber = this.CardNumber.Replace("-", "");
                // A number with any character other than digits left after removing dashes, such
                // as spaces, matches no pattern and is reported as invalid.
                if (this.GetCreditCardType(strippedCCNumber) == "invalid")
                {
                    return new ValidationResult(false, "Card Number is invalid.");
                }
            }

            if (string.IsNullOrWhiteSpace(this.Address))
                return new ValidationResult(false, "Address is required.");

            if (string.IsNullOrWhiteSpace(this.City))
                return new ValidationResult(false, "City is required.");

            if (this.State == null)
                return new ValidationResult(false, "State is required.");

            if (this.Country == null)
                return new ValidationResult(false, "Country is required.");

            if (string.IsNullOrWhiteSpace(this.Zip))
                return new ValidationResult(false, "Zip is required.");

            if (this.CreditCardExpiryMonth == null)
                return new ValidationResult(false, "Credit card expiration month is required.");

            if (this.CreditCardExpiryYear == null)
                return new ValidationResult(false, "Credit card expiration year is required.");
        }

        return new ValidationResult(true, "Valid");
    }

    /// <summary>
    /// Tests the patterns in order and returns the first match. For example, 16 digits starting
    /// with 4 give "VISA", and 15 digits starting with 34 or 37 give "AMEX". The input must be
    /// digits only.
    /// </summary>
    public string GetCreditCardType(string CreditCardNumber)
    {
        //Common Regex patterns
        Regex visaRegex = new Regex("^4[0-9]{12}(?:[0-9]{3})?$");
        // Mastercard numbers here are 16 digits with a first pair from 51 to 55.
        Regex masterCardRegex = new Regex("^5[1-5][0-9]{14}$");
        Regex amexCardRegex = new Regex("^3[47][0-9]{13}$");
        // Diners numbers are 14 digits, starting with 300 to 305, 36 or 38.
        Regex dinersCardRegex = new Regex("^3(?:0[0-5]|[68][0-9])[0-9]{11}$");
        Regex discoverCardRegex = new Regex("^6(?:011|5[0-9]{2})[0-9]{12}$");
        // JCB accepts 15 digits after 2131 or 1800, or 16 digits starting with 35.
        Regex jcbCardRegex = new Regex("^(?:2131|1800|35\\d{3})\\d{11}$");


        if (visaRegex.IsMatch(CreditCardNumber))
            return "VISA";
        else if (masterCardRegex.IsMatch(CreditCardNumber))
            return "MC";
        else if (amexCardRegex.IsMatch(CreditCardNumber))
            return "AMEX";
        else if (dinersCardRegex.IsMatch(CreditCardNumber))
            return "DINERS";
        else if (discoverCardRegex.IsMatch(CreditCardNumber))
            return "DISC";
        else if (jcbCardRegex.IsMatch(CreditCardNumber))
            return "JCB";

        // Callers compare this exact lowercase string to detect an unrecognized number.
        return "invalid";
    }
}

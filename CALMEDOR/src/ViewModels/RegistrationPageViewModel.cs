/*
 * Runs a two-step account registration screen. When the page appears, a logged-in user is sent to
 * MyTeamsPage. Otherwise the form is either reset for a new account (page one) or filled from a
 * pending user's saved record (page two), and then the device location is requested. CreateAccount
 * checks the username, email and password and registers them with the web service; result code 501
 * moves the user to the second step. SaveAccountDetails checks the address, the lookup choices and
 * the acknowledgement boxes, requires a location, and sends the details with coordinates. Service
 * and validation failures reach the user only through ValidationMessage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Devices.Sensors;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(UserVerificationPendingEmail), nameof(UserVerificationPendingEmail))]
[INotifyPropertyChanged]
public partial class RegistrationPageViewModel : BaseViewModel
{
    /// <summary>
    /// Web service used for every server call here: registration, lookup lists, pending-user lookup
    /// and download tracking.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;
    private readonly ILocationService locationService;

    /// <summary>
    /// BusyGridIsVisible and IsBusy are set to true together before each registration call and set
    /// back to false together after the response is handled.
    /// </summary>
    [ObservableProperty]
    private bool busyGridIsVisible;

    [ObservableProperty]
    private bool isBusy;

    /// <summary>
    /// Only set by this initializer; no code in this class changes it.
    /// </summary>
    [ObservableProperty]
    private string createAccountStep = "Create CALMEDOR Account";
    /// <summary>
    /// After either setup method runs, exactly one of these two flags is true, and that flag picks
    /// which form page is shown.
    /// </summary>
    [ObservableProperty]
    private bool showRegistrationFormPageOne = false;
    [ObservableProperty]
    private bool showRegistrationFormPageTwo = false;
    /// <summary>
    /// Filled from the Shell query parameter of the same name. When it is null or empty, Appearing
    /// starts a new account; otherwise it is the key used to load a pending user. CreateAccount
    /// also sets it after a 501 result.
    /// </summary>
    public string UserVerificationPendingEmail { get; set; }

    [ObservableProperty]
    private string firstName;

    [ObservableProperty]
    private string lastName;

    [ObservableProperty]
    private string email;

    [ObservableProperty]
    private string confirmEmail;

    [ObservableProperty]
    private string username;

    [ObservableProperty]
    private string password;

    [ObservableProperty]
    private string confirmPassword;

    [ObservableProperty]
    private string address;

    [ObservableProperty]
    private string address2;

    [ObservableProperty]
    private string city;

    [ObservableProperty]
    private string zip;

    [ObservableProperty]
    private string phone;

    [ObservableProperty]
    private string registrationPromoCode;

    /// <summary>
    /// Each validator writes a message only when a check fails and then stops, so this shows one
    /// problem at a time.
    /// </summary>
    [ObservableProperty]
    private string validationMessage;

    /// <summary>
    /// This and the next seven flags are the eight acknowledgements; ValidateSaveUserDetailsStep
    /// requires all of them to be true.
    /// </summary>
    [ObservableProperty]
    private bool over18;

    [ObservableProperty]
    private bool notCALMEDOREmployee;

    [ObservableProperty]
    private bool notRelatedToCALMEDOREmployee;

    [ObservableProperty]
    private bool notSiblingOfCALMEDOREmployee;

    [ObservableProperty]
    private bool notOperatorEmployee;

    [ObservableProperty]
    private bool notAthlete;

    [ObservableProperty]
    private bool allInfoCorrect;

    [ObservableProperty]
    private bool disqualifiedIfDiscovered;
    /// <summary>
    /// Selected items from the lookup lists. SaveAccountDetails sends ShortName for state and
    /// country but Name for how-did-you-hear.
    /// </summary>
    [ObservableProperty]
    private Lookup state;
    [ObservableProperty]
    private Lookup country;
    [ObservableProperty]
    private Lookup howDidYouHearAboutUs;
    [ObservableProperty]
    private DateTime dateOfBirth;
    /// <summary>
    /// Both setup methods set these bounds relative to now: the earliest allowed birth date is 100
    /// years ago, the latest is 10 years ago, and the default is 30 years ago.
    /// </summary>
    [ObservableProperty]
    private DateTime miniumDateOfBirth;
    [ObservableProperty]
    private DateTime maximumDateOfBirth;
    /// <summary>
    /// Null until GetGeolocationInfo gets a location; SaveAccountDetails refuses to submit while it
    /// is null, because its coordinates are sent.
    /// </summary>
    Location geoLocationInfo;


    /// <summary>
    /// The lists start empty so bindings have a non-null list before the lookups load. The setup
    /// methods assign new instances, so the generated setter raises the change notification.
    /// </summary>
    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<Lookup> states = new System.Collections.ObjectModel.ObservableCollection<Lookup>();

    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<Lookup> countries = new System.Collections.ObjectModel.ObservableCollection<Lookup>();

    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<Lookup> howDidYouHearAboutUsOptions = new System.Collections.ObjectModel.ObservableCollection<Lookup>();

    /// <summary>
    /// Pending user record kept only when the service reports UserFound; its values prefill page
    /// two.
    /// </summary>
    [ObservableProperty]
    private UserVerificationPendingVM userVerificationPendingVMObject;

    public RegistrationPageViewModel(IFFPCWebService calmedorWebService, ILocationService locationService)
    {
        this.calmedorWebService = calmedorWebService;
        this.locationService = locationService;
    }


    /// <summary>
    /// Routing runs first and the location lookup runs afterwards on every path, including after
    /// navigating away when already logged in.
    /// </summary>
    [RelayCommand]
    private async Task Appearing()
    {
        if (SiteSettings.IsLoggedIn)
        {
            await Shell.Current.GoToAsync("//MyTeamsPage");
        }
        else if (string.IsNullOrEmpty(UserVerificationPendingEmail))
        {
            await SetupForNewUserCreation();
        }
        else
        {
            await SetupForUserPendingVerification();
        }

        // GetGeolocationInfo shows its own alert when the lookup throws, and returns false both in
        // that case and when no location comes back.
        bool getLocationResult = await GetGeolocationInfo();

        if(getLocationResult && geoLocationInfo == null)
        {
            string message = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
            // The alert is shown on the first application window's page, not through Shell.
            var currentWindow = Application.Current.Windows[0];
            await currentWindow.Page.DisplayAlert("Location not detected", message, "OK");
        }
    }

    [RelayCommand]
    private async Task Back()
    {
        // ".." pops one level off the Shell navigation stack.
        await Shell.Current.GoToAsync($"..");
    }



    /// <summary>
    /// First step. Only the session, email, username, password and promo code are sent; personal
    /// and address details wait for SaveAccountDetails.
    /// </summary>
    [RelayCommand]
    private async Task CreateAccount()
    {
        if (!ValidateCreateUserStep())
        {
            return;
        }

        BusyGridIsVisible = true;
        IsBusy = true;

        RegisterUserInputModel newUser = new RegisterUserInputModel();
        newUser.SessionID = SiteSettings.SessionID;
        newUser.Email = this.Email;
        newUser.Username = this.Username;
        newUser.Password = this.Password;
        newUser.RegistrationPromoCode = this.RegistrationPromoCode;


        // Status tells whether the call succeeded; ResultCode then picks the outcome.
        ResponseModel response = await calmedorWebService.RegisterNewUserWithoutVerification(newUser);

        if (response.Status)
        {
            // Track app download
            string deviceVersion = Microsoft.Maui.Devices.DeviceInfo.VersionString;
            DevicePlatform deviceType = Microsoft.Maui.Devices.DeviceInfo.Platform;

            // Sends the session ID, app version, platform name and OS version. The call is awaited
            // before the result code is checked, and its return value is not used.
            AppDownloadTrackerInputModel appDownloadTrackerModel = new AppDownloadTrackerInputModel(SiteSettings.SessionID, SiteSettings.AppVersion, deviceType.ToString(), deviceVersion);
            await calmedorWebService.CheckAppDownloadTracker(appDownloadTrackerModel);

            // Result code 501 is the only outcome that moves to the second step. The typed email
            // becomes the key for loading the pending record; any other code shows the server's
            // message.
            if (response.ResultCode == 501)
            {
                UserVerificationPendingEmail = Email;
                await SetupForUserPendingVerification();
            }
            else
            {
                ValidationMessage = response.Message;
            }
        }
        else
        {
            ValidationMessage = response.Message;
        }

        BusyGridIsVisible = false;
        IsBusy = false;
    }

    /// <summary>
    /// Second step. Field validation runs first, then a location is required, since latitude and
    /// longitude are part of the request.
    /// </summary>
    [RelayCommand]
    private async Task SaveAccountDetails()
    {
        if (!ValidateSaveUserDetailsStep())
        {
            return;
        }

        if (geoLocationInfo == null)
        {
            ValidationMessage = "We are unable to detect your location.";
            return;
        }

        BusyGridIsVisible = true;
        IsBusy = true;

        RegisterUserInputModel newUser = new RegisterUserInputModel();
        newUser.SessionID = SiteSettings.SessionID;
        // Links these details to the account created in the first step, using the email entered
        // there or passed in as a query parameter.
        newUser.PendingUserEmailAddress = UserVerificationPendingEmail;
        newUser.FirstName = FirstName;
        newUser.LastName = LastName;
        newUser.Address1 = Address;
        newUser.Address2 = Address2;
        newUser.City = City;
        newUser.StateCode = State.ShortName;
        newUser.ZipCode = Zip;
        newUser.CountryCode = Country.ShortName;
        newUser.PhoneNumber = Phone;
        // For 5 March 1990 this gives "03/05/1990" (month first). The invariant culture is used,
        // so the "/" in the format is always a literal slash.
        newUser.Dob = DateOfBirth.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
        newUser.WhereDidYouHearAboutUs = HowDidYouHearAboutUs.Name;
        newUser.Latitude = geoLocationInfo.Latitude;
        newUser.Longitude = geoLocationInfo.Longitude;

        ResponseModel response = await calmedorWebService.SaveDetailsForUnverifiedUser(newUser);

        if (response.Status)
        {
            // Result code 1 is the only success. The absolute route replaces the navigation stack,
            // and the busy flags are still reset after navigating.
            if (response.ResultCode == 1)
            {
                await Shell.Current.GoToAsync("//MyTeamsPage");
            }
            else
            {
                ValidationMessage = response.Message;
            }
        }
        else
        {
            ValidationMessage = response.Message;
        }

        BusyGridIsVisible = false;
        IsBusy = false;
    }

    /// <summary>
    /// Blanks every text field, clears the state and country selections, unticks all eight
    /// acknowledgements, then reloads the lookup lists and shows page one.
    /// </summary>
    public async Task SetupForNewUserCreation()
    {
        FirstName = string.Empty;
        LastName = string.Empty;
        Username = string.Empty;
        Email = string.Empty;
        ConfirmEmail = string.Empty;
        Address = string.Empty;
        Address2 = string.Empty;
        City = string.Empty;
        State = null;
        Country = null;
        Zip = string.Empty;
        Phone = string.Empty;
        Password = string.Empty;
        ConfirmPassword = string.Empty;
        Over18 = false;
        NotCALMEDOREmployee = false;
        NotRelatedToCALMEDOREmployee = false;
        NotSiblingOfCALMEDOREmployee = false;
        NotOperatorEmployee = false;
        NotAthlete = false;
        AllInfoCorrect = false;
        DisqualifiedIfDiscovered = false;
        ValidationMessage = string.Empty;
        // Empties the current list instances so old choices disappear while the lookup call is
        // pending; new instances replace them afterwards.
        States.Clear();
        Countries.Clear();
        HowDidYouHearAboutUsOptions.Clear();

        MiniumDateOfBirth = DateTime.Now.AddYears(-100);
        MaximumDateOfBirth = DateTime.Now.AddYears(-10);
        DateOfBirth = DateTime.Now.AddYears(-30);

        // All three lookup lists come from a single service call.
        RegistrationViewModel registrationViewModel = await calmedorWebService.GetRegistrationViewModel();
        States = new System.Collections.ObjectModel.ObservableCollection<Lookup>(registrationViewModel.States);
        Countries = new System.Collections.ObjectModel.ObservableCollection<Lookup>(registrationViewModel.Countries);
        HowDidYouHearAboutUsOptions = new System.Collections.ObjectModel.ObservableCollection<Lookup>(registrationViewModel.HowDidYouHearAboutUsOptions);

        ShowRegistrationFormPageOne = true;
        ShowRegistrationFormPageTwo = false;
    }

    /// <summary>
    /// Looks up the pending user by UserVerificationPendingEmail. When the user is found, it loads
    /// the lookups and fills the form from the stored record. The switch to page two happens
    /// whether or not the user was found.
    /// </summary>
    public async Task SetupForUserPendingVerification()
    {
        UserVerificationPendingInputModel newUser = new UserVerificationPendingInputModel(UserVerificationPendingEmail);
        UserVerificationPendingVM userVerificationPendingVM = await calmedorWebService.GetUserVerificationPendingVM(newUser);

        if (userVerificationPendingVM.UserFound)
        {
            UserVerificationPendingVMObject = userVerificationPendingVM;

            States.Clear();
            Countries.Clear();
            HowDidYouHearAboutUsOptions.Clear();

            MiniumDateOfBirth = DateTime.Now.AddYears(-100);
            MaximumDateOfBirth = DateTime.Now.AddYears(-10);
            DateOfBirth = DateTime.Now.AddYears(-30);

            // The lists have to be loaded before the matching below, because the selections are
            // looked up inside them.
            RegistrationViewModel registrationViewModel = await calmedorWebService.GetRegistrationViewModel();
            States = new System.Collections.ObjectModel.ObservableCollection<Lookup>(registrationViewModel.States);
            Countries = new System.Collections.ObjectModel.ObservableCollection<Lookup>(registrationViewModel.Countries);
            HowDidYouHearAboutUsOptions = new System.Collections.ObjectModel.ObservableCollection<Lookup>(registrationViewModel.HowDidYouHearAboutUsOptions);

            FirstName = UserVerificationPendingVMObject.FirstName;
            LastName = UserVerificationPendingVMObject.LastName;

            Address = UserVerificationPendingVMObject.Address;
            Address2 = UserVerificationPendingVMObject.Address2;
            City = UserVerificationPendingVMObject.City;
            Zip = UserVerificationPendingVMObject.Zip;
            Phone = UserVerificationPendingVMObject.PhoneNumber1;


            // Matches by ShortName, so a selection is an item from the freshly loaded list, which
            // a bound picker can show as selected. FirstOrDefault gives null when nothing matches,
            // and the checks below then leave the current selection as it is.
            Lookup? stateSelected = States.Where(l => l.ShortName == UserVerificationPendingVMObject.State).FirstOrDefault();
            Lookup? countrySelected = Countries.Where(l => l.ShortName == UserVerificationPendingVMObject.Country).FirstOrDefault();
            Lookup? howHearSelected = HowDidYouHearAboutUsOptions.Where(l => l.ShortName == UserVerificationPendingVMObject.AdditionalInfo1).FirstOrDefault();

            if (stateSelected != null)
            {
                State = stateSelected;
            }

            if (countrySelected != null)
            {
                Country = countrySelected;
            }

            // Only four of the eight acknowledgements come from the record; the user must still
            // tick the other four before saving.
            NotCALMEDOREmployee = UserVerificationPendingVMObject.NotEmployee;
            NotOperatorEmployee = UserVerificationPendingVMObject.NotFantasyOperator;
            NotAthlete = UserVerificationPendingVMObject.NotAthlete;
            AllInfoCorrect = UserVerificationPendingVMObject.AccurateInfo;
        }

        ShowRegistrationFormPageOne = false;
        ShowRegistrationFormPageTwo = true;
    }


    /// <summary>
    /// Overwrites geoLocationInfo on each call. Returns true only when a non-null location comes
    /// back. An exception is caught, shown in an alert and turned into false.
    /// </summary>
    private async Task<bool> GetGeolocationInfo()
    {
        try
        {
            geoLocationInfo = await locationService.GetLocationAsync();

            if (geoLocationInfo == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        catch (Exception ex)
        {

            string message = "We are unable to detect your location. Please email support@fantasy-league.example with the following error: " + ex.Message;

            // The ordinal-free, case-sensitive IndexOf looks for "Denied" in the exception text;
            // when it is found, the alert uses the restricted-jurisdiction wording and drops the
            // raw error text.
            if (ex.Message.IndexOf("Denied") > -1)
            {
                message = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
            }


            var currentWindow = Application.Current.Windows[0];
            await currentWindow.Page.DisplayAlert("Location not detected", message, "OK");


            return false;
        }
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure: username, email, confirm email,
    /// match, password, confirm password, match.
    /// </summary>
    bool ValidateCreateUserStep()
    {
        bool validated = true;

        if (string.IsNullOrWhiteSpace(Username))
        {
            ValidationMessage = "User Name is required.";
            return false;
        }

        if (string.IsNullOrWhiteSpace(Email))
        {
            ValidationMessage = "Email is required.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(ConfirmEmail))
        {
            ValidationMessage = "Confirm Email is required.";
            return false;
        }
        if (!Email.Equals(ConfirmEmail))
        {
            ValidationMessage = "Email and Confirm Email must match.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(Password))
        {
            ValidationMessage = "Password is required.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(ConfirmPassword))
        {
            ValidationMessage = "Confirm Password is required.";
            return false;
        }
        if (!Password.Equals(ConfirmPassword))
        {
            ValidationMessage = "Password and Confirm Password must match.";
            return false;
        }

        return validated;
    }


    /// <summary>
    /// Same first-failure order as the create step. Text fields are checked for blanks, the three
    /// lookups for null, and then the eight acknowledgements are checked in declaration order.
    /// </summary>
    bool ValidateSaveUserDetailsStep()
    {
        bool validated = true;

        if (string.IsNullOrWhiteSpace(FirstName))
        {
            ValidationMessage = "First Name is required.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(LastName))
        {
            ValidationMessage = "Last Name is required.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(Address))
        {
            ValidationMessage = "Address is required.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(City))
        {
            ValidationMessage = "City is required.";
            return false;
        }
        if (State == null)
        {
            ValidationMessage = "State is required.";
            return false;
        }
        if (Country == null)
        {
            ValidationMessage = "Country is required.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(Zip))
        {
            ValidationMessage = "Zip is required.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(Phone))
        {
            ValidationMessage = "Phone Number is required.";
            return false;
        }
        if (string.IsNullOrWhiteSpace(Phone))
        {
            ValidationMessage = "Phone Number is required.";
            return false;
        }
        if (HowDidYouHearAboutUs == null)
        {
            ValidationMessage = "How Did You Hear About Us is required.";
            return false;
        }
        if (!Over18)
        {
            ValidationMessage = "You must acknowledge that you are over 18 and accept the terms and conditions.";
            return false;
        }
        if (!NotCALMEDOREmployee)
        {
            ValidationMessage = "You must acknowledge and accept that you are not a CALMEDOR employee.";
            return false;
        }
        if (!NotRelatedToCALMEDOREmployee)
        {
            ValidationMessage = "You must acknowledge and accept that you are not a spouse, child, or parent of any CALMEDOR employee or contractor.";
            return false;
        }
        if (!NotSiblingOfCALMEDOREmployee)
        {
            ValidationMessage = "You must acknowledge and accept that you are not a sibling living in the same household of any CALMEDOR employee or contractor.";
            return false;
        }
        if (!NotOperatorEmployee)
        {
            ValidationMessage = "You must acknowledge that you are not an operator of a fantasy sports website offering paid contests.";
            return false;
        }
        if (!NotAthlete)
        {
            ValidationMessage = "You must acknowledge and accept that you are not an athlete or associated with the NFL.";
            return false;
        }
        if (!AllInfoCorrect)
        {
            ValidationMessage = "You must acknowledge and accept that all of your information is correct and accurate.";
            return false;
        }
        if (!DisqualifiedIfDiscovered)
        {
            ValidationMessage = "You must acknowledge and accept that If the CALMEDOR discovers that any of the prohibited individuals above are found to have registered or entered any CALMEDOR leagues or contests, their account will immediately be closed, and that individual will be disqualified from any league or contest that they have joined";
            return false;
        }
        return validated;
    }
}

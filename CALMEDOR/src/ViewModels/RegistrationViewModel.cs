/*
 * Backs the account registration screen. Each form field is a change-notifying property, and three
 * async commands drive the flow. Appearing resets the form and requires a device location before
 * anything else. Only then does it set the date-of-birth bounds and fill the state, country and
 * referral pickers from the web API service. CreateAccount runs IsValid, sends a
 * RegisterUserInputModel that includes the captured latitude and longitude, and then navigates
 * according to the server response. The location lives in geoLocationInfo between the appearing
 * step and the submit step.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// SetProperty, IsBusy and Title are not declared here and come from ViewModelBase; every
    /// property below stores through SetProperty so bound views are notified of each change.
    /// </summary>
    public class RegistrationViewModel : ViewModelBase
    {
        /// <summary>
        /// Filled by Appearing from the server's registration lookups; the selected State is one of
        /// these items, and its ShortName becomes the state code sent on registration.
        /// </summary>
        public ObservableRangeCollection<CALMEDOR.Shared.Models.Lookup> States { get; set; }

        public ObservableRangeCollection<CALMEDOR.Shared.Models.Lookup> Countries { get; set; }

        /// <summary>
        /// Options for the referral picker; the selected item's Name, not its ShortName, is what
        /// CreateAccount sends as WhereDidYouHearAboutUs.
        /// </summary>
        public ObservableRangeCollection<CALMEDOR.Shared.Models.Lookup> HowDidYouHearAboutUsOptions { get; set; }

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

        private string username;

        public string Username
        {
            get { return username; }
            set { SetProperty(ref username, value); }
        }

        private string email;

        public string Email
        {
            get { return email; }
            set { SetProperty(ref email, value); }
        }

        private string confirmEmail;

        /// <summary>
        /// Never sent to the server; IsValid only compares it against Email.
        /// </summary>
        public string ConfirmEmail
        {
            get { return confirmEmail; }
            set { SetProperty(ref confirmEmail, value); }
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
        /// Null means nothing has been picked. IsValid rejects null before CreateAccount reads
        /// State.ShortName, and the same holds for Country below.
        /// </summary>
        private CALMEDOR.Shared.Models.Lookup state;
        public CALMEDOR.Shared.Models.Lookup State
        {
            get { return state; }
            set { SetProperty(ref state, value); }
        }

        private CALMEDOR.Shared.Models.Lookup country;
        public CALMEDOR.Shared.Models.Lookup Country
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

        private string phone;

        public string Phone
        {
            get { return phone; }
            set { SetProperty(ref phone, value); }
        }

        /// <summary>
        /// CreateAccount sends this as text, formatted from the backing field as two-digit month,
        /// two-digit day and four-digit year separated by slashes.
        /// </summary>
        private DateTime dateOfBirth;
        public DateTime DateOfBirth
        {
            get { return dateOfBirth; }
            set { SetProperty(ref dateOfBirth, value); }
        }

        /// <summary>
        /// Together with MaximumDateOfBirth this bounds the date picker; Appearing sets both
        /// relative to DateTime.Now, but only after a location has been obtained.
        /// </summary>
        private DateTime miniumDateOfBirth;
        public DateTime MiniumDateOfBirth
        {
            get { return miniumDateOfBirth; }
            set { SetProperty(ref miniumDateOfBirth, value); }
        }

        private DateTime maximumDateOfBirth;
        public DateTime MaximumDateOfBirth
        {
            get { return maximumDateOfBirth; }
            set { SetProperty(ref maximumDateOfBirth, value); }
        }

        private string password;

        public string Password
        {
            get { return password; }
            set { SetProperty(ref password, value); }
        }

        /// <summary>
        /// Not sent to the server; IsValid requires it to equal Password exactly.
        /// </summary>
        private string confirmPassword;

        public string ConfirmPassword
        {
            get { return confirmPassword; }
            set { SetProperty(ref confirmPassword, value); }
        }

        private CALMEDOR.Shared.Models.Lookup howDidYouHearAboutUs;
        public CALMEDOR.Shared.Models.Lookup HowDidYouHearAboutUs
        {
            get { return howDidYouHearAboutUs; }
            set { SetProperty(ref howDidYouHearAboutUs, value); }
        }

        /// <summary>
        /// Optional: IsValid has no rule for it, so an empty or null value is passed through to the
        /// input model unchanged.
        /// </summary>
        private string registrationPromoCode;

        public string RegistrationPromoCode
        {
            get { return registrationPromoCode; }
            set { SetProperty(ref registrationPromoCode, value); }
        }

        /// <summary>
        /// Over18 and the seven flags after it are acknowledgement checkboxes. IsValid requires
        /// each one to be true, in the order they are declared, and checks them only after every
        /// text and picker field has passed.
        /// </summary>
        private bool over18;

        public bool Over18
        {
            get { return over18; }
            set { SetProperty(ref over18, value); }
        }

        private bool notCALMEDOREmployee;

        public bool NotCALMEDOREmployee
        {
            get { return notCALMEDOREmployee; }
            set { SetProperty(ref notCALMEDOREmployee, value); }
        }

        private bool notRelatedToCALMEDOREmployee;

        public bool NotRelatedToCALMEDOREmployee
        {
            get { return notRelatedToCALMEDOREmployee; }
            set { SetProperty(ref notRelatedToCALMEDOREmployee, value); }
        }

        private bool notSiblingOfCALMEDOREmployee;

        public bool NotSiblingOfCALMEDOREmployee
        {
            get { return notSiblingOfCALMEDOREmployee; }
            set { SetProperty(ref notSiblingOfCALMEDOREmployee, value); }
        }

        private bool notOperatorEmployee;

        public bool NotOperatorEmployee
        {
            get { return notOperatorEmployee; }
            set { SetProperty(ref notOperatorEmployee, value); }
        }

        private bool notAthlete;

        public bool NotAthlete
        {
            get { return notAthlete; }
            set { SetProperty(ref notAthlete, value); }
        }

        private bool allInfoCorrect;

        public bool AllInfoCorrect
        {
            get { return allInfoCorrect; }
            set { SetProperty(ref allInfoCorrect, value); }
        }

        private bool disqualifiedIfDiscovered;

        public bool DisqualifiedIfDiscovered
        {
            get { return disqualifiedIfDiscovered; }
            set { SetProperty(ref disqualifiedIfDiscovered, value); }
        }

        /// <summary>
        /// Holds either the text of the first IsValid rule that failed or the server's Message
        /// after a rejected registration; Appearing clears it.
        /// </summary>
        private string validationMessage;

        public string ValidationMessage
        {
            get { return validationMessage; }
            set { SetProperty(ref validationMessage, value); }
        }

        /// <summary>
        /// Raised only while CreateAccount is submitting, alongside IsBusy; Appearing toggles
        /// IsBusy alone.
        /// </summary>
        private bool busyGridIsVisible;

        public bool BusyGridIsVisible
        {
            get { return busyGridIsVisible; }
            set { SetProperty(ref busyGridIsVisible, value); }
        }

        /// <summary>
        /// Shared between GetGeolocationInfo, which writes it, Appearing, which checks it for null,
        /// and CreateAccount, which reads its coordinates into the request.
        /// </summary>
        private Xamarin.Essentials.Location geoLocationInfo;

        /// <summary>
        /// Created once in the constructor and bound by the page; PageAppearingCommand is expected
        /// to run each time the page shows, which resets the form.
        /// </summary>
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand CreateAccountCommand { get; }

        public RegistrationViewModel()
        {
            Title = "Registration";

            States = new ObservableRangeCollection<CALMEDOR.Shared.Models.Lookup>();
            Countries = new ObservableRangeCollection<CALMEDOR.Shared.Models.Lookup>();
            HowDidYouHearAboutUsOptions = new ObservableRangeCollection<CALMEDOR.Shared.Models.Lookup>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            CreateAccountCommand = new AsyncCommand(CreateAccount);
        }

        /// <summary>
        /// Runs in three stages: reset every field, get a location, then load the lookups. If
        /// either location check fails it returns early. In that case the pickers stay empty and
        /// the date bounds keep their previous values, which on first appearance are the DateTime
        /// default.
        /// </summary>
        private async Task Appearing()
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

            // Cleared before reloading so that a repeated appearance does not append a second copy
            // of each lookup list.
            States.Clear();
            Countries.Clear();
            HowDidYouHearAboutUsOptions.Clear();

            IsBusy = true;

            // A false result means GetGeolocationInfo caught an exception and has already shown
            // its own alert, so nothing more is shown here.
            if (!await GetGeolocationInfo())
            {
                IsBusy = false;
                return;
            }

            // GetGeolocationInfo returns true even when neither the cached nor the fresh lookup
            // produced a fix, so this null check is what blocks that case.
            if (geoLocationInfo == null)
            {
                string message = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to PickemHub.example’s Terms & Conditions.";

                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Location not detected", message, "OK");

                IsBusy = false;
                return;
            }

            // For example, opening the page lets the picker range from 100 years ago up to 10
            // years ago, with the initial selection 30 years ago.
            MiniumDateOfBirth = DateTime.Now.AddYears(-100);
            MaximumDateOfBirth = DateTime.Now.AddYears(-10);
            DateOfBirth = DateTime.Now.AddYears(-30);

            // Lookup data is fetched only after a location exists, so an unlocated device never
            // sees any states, countries or referral options.
            var viewModel = await CALMEDORWebAPIService.GetRegistrationViewModel();

            States.AddRange(viewModel.States);
            Countries.AddRange(viewModel.Countries);
            HowDidYouHearAboutUsOptions.AddRange(viewModel.HowDidYouHearAboutUsOptions);

            IsBusy = false;
        }

        private async Task CreateAccount()
        {
            // On failure IsValid has already set ValidationMessage, and the busy flags are never
            // raised.
            if (!IsValid())
                return;

            BusyGridIsVisible = true;
            IsBusy = true;

            RegisterUserInputModel inputModel = new RegisterUserInputModel();
            // The session id is read from the App class; the same value is sent again to the
            // download tracker after a successful registration.
            inputModel.SessionID = App.sessionID;
            inputModel.FirstName = FirstName;
            inputModel.LastName = LastName;
            inputModel.Email = Email;
            inputModel.Username = Username;
            inputModel.Password = Password;
            inputModel.Address1 = Address;
            inputModel.Address2 = Address2;
            inputModel.City = City;
            // These three dereferences of State, Country and HowDidYouHearAboutUs rely on IsValid
            // having run first and rejected null selections.
            inputModel.StateCode = State.ShortName;
            inputModel.CountryCode = Country.ShortName;
            inputModel.ZipCode = Zip;
            inputModel.PhoneNumber = Phone;
            inputModel.WhereDidYouHearAboutUs = HowDidYouHearAboutUs.Name;
            inputModel.RegistrationPromoCode = RegistrationPromoCode;
            // Uses the backing field directly, which holds the same value as DateOfBirth.
            inputModel.Dob = dateOfBirth.ToString("MM/dd/yyyy");
            // Reads the location captured during the most recent Appearing; CreateAccount itself
            // does not look it up again.
            inputModel.Latitude = geoLocationInfo.Latitude;
            inputModel.Longitude = geoLocationInfo.Longitude;

            ResponseModel response = await CALMEDORWebAPIService.RegisterNewUserWithVerification(inputModel);

            // Status reports whether the server accepted the registration. On success ResultCode
            // chooses the destination: 500 sends the user to the verification-pending page, and
            // any other code goes straight to the teams page.
            if (response.Status)
            {
                string osVersion = DeviceInfo.VersionString;
                Xamarin.Essentials.DevicePlatform devicePlatform = Xamarin.Essentials.DeviceInfo.Platform;

                // Reported only after a successful registration and before navigating, using the
                // session id, app version, platform name and OS version string.
                await CALMEDORWebAPIService.CheckAppDownloadTracker(new AppDownloadTrackerInputModel(App.sessionID, App.appVersion, devicePlatform.ToString(), osVersion));

                if (response.ResultCode == 500)
                {
                    // Email and the formatted date of birth are concatenated into the query string
                    // as they are, so the pending page receives the same date text that was sent
                    // to the server.
                    string destinationPage = "UserVerificationPendingPage?UserVerificationPendingEmail=" + Email + "&DOB=" + inputModel.Dob;
                    await Shell.Current.GoToAsync(destinationPage);
                }
                else
                {
                    // The leading double slash makes this an absolute Shell route rather than a
                    // page pushed onto the current stack.
                    string destinationPage = "//MyTeamsPage";
                    await Shell.Current.GoToAsync(destinationPage);
                }
            }
            else
            {
                // A rejected registration keeps the user on the form and shows the server's
                // message in place of a local validation message.
                ValidationMessage = response.Message;
            }

            // Reached on both branches, including after navigation has completed, so the busy
            // overlay is always lowered once the awaited calls return.
            BusyGridIsVisible = false;
            IsBusy = false;
        }

        /// <summary>
        /// Checks run in a fixed order and return at the first failure, so only one message is
        /// shown at a time. Text fields fail when they are null, empty or whitespace only. Picker
        /// fields fail when they are null. Checkboxes fail when false.
        /// </summary>
        private bool IsValid()
        {
            bool valid = true;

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
            // string.Equals is an exact, case-sensitive ordinal comparison on untrimmed text, so
            // an address typed with different capitalisation or a trailing space in one box fails
            // here.
            if (!Email.Equals(ConfirmEmail))
            {
                ValidationMessage = "Email and Confirm Email must match.";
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

            // Acknowledgements are checked only after every data field has passed, so a user sees
            // field errors before any checkbox message.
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

            return valid;
        }

        /// <summary>
        /// The ".." route pops one level off the Shell navigation stack, returning to the page that
        /// opened registration.
        /// </summary>
        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Tries the cached last-known location first and requests a fresh fix only when none is
        /// cached. It returns true whenever no exception is thrown, even if both attempts yield
        /// null, and leaves that case to the caller. Any exception shows an alert and returns
        /// false.
        /// </summary>
        private async Task<bool> GetGeolocationInfo()
        {
            try
            {
                var location = await Geolocation.GetLastKnownLocationAsync();
                geoLocationInfo = location;

                // if last known info not available, get the current location
                if (geoLocationInfo == null)
                {
                    // Medium accuracy with a 30-second timeout; the awaited call can hold the page
                    // in its busy state for that long.
                    var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(30));

                    location = await Geolocation.GetLocationAsync(request);
                    geoLocationInfo = location;
                }
                return true;
            }
            catch (Exception Ex)
            {
                // The default text includes the exception message so the user can pass it on to
                // support.
                string message = "We are unable to detect your location. Please email support@pickemhub.example with the following error: " + Ex.Message;

                // When the exception message contains "Denied" (case-sensitive), the raw error is
                // replaced with the restricted-jurisdiction explanation that Appearing also shows
                // when no location is found.
                if (Ex.Message.IndexOf("Denied") > -1)
                {
                    message = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to PickemHub.example’s Terms & Conditions.";
                }
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Location not detected", message, "OK");
                // Returning false tells Appearing that the user has already been alerted, so it
                // only clears IsBusy.
                return false;
            }
        }
    }
}

/*
 * Drives the page where a user whose account awaits verification supplies identity details.
 * AppearingAsync first requires a device location, then loads the state and country lookups and
 * the pending record for the email passed in the navigation query, preselecting the record's state
 * and country. VerifyAccount writes the picker choices back into that record, checks the required
 * fields, and sends it with the session ID, formatted birth date and coordinates. geoLocationInfo
 * and UserVerificationPendingVMObject are filled by AppearingAsync and read by VerifyAccount, so
 * appearing must complete before verifying.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using System.Collections.ObjectModel;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(UserVerificationPendingEmail), nameof(UserVerificationPendingEmail))]
    [QueryProperty(nameof(DOB), nameof(DOB))]
    [INotifyPropertyChanged]
    public partial class UserVerificationPendingPageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;
        private readonly ILocationService locationService;

        /// <summary>
        /// Raised around each remote load and verify call; every early return in AppearingAsync
        /// clears it again.
        /// </summary>
        [ObservableProperty]
        bool isBusy;

        /// <summary>
        /// Stays null until the service reports the user as found, which makes IsValid reject every
        /// verify attempt.
        /// </summary>
        [ObservableProperty]
        UserVerificationPendingVM userVerificationPendingVMObject;

        /// <summary>
        /// Selected picker items; VerifyAccount copies their ShortName into the record, so a null
        /// selection leaves the record's existing value.
        /// </summary>
        [ObservableProperty]
        Lookup state;

        [ObservableProperty]
        Lookup country;

        [ObservableProperty]
        string validationMessage;

        [ObservableProperty]
        DateTime dateOfBirth;

        [ObservableProperty]
        DateTime miniumDateOfBirth;

        [ObservableProperty]
        DateTime maximumDateOfBirth;

        [ObservableProperty]
        bool busyGridIsVisible;

        /// <summary>
        /// Filled from the navigation query parameter of the same name and sent to the service to
        /// look up the pending record.
        /// </summary>
        public string UserVerificationPendingEmail { get; set; }
        /// <summary>
        /// Optional query value; when present it is parsed with Convert.ToDateTime, which follows
        /// the current culture.
        /// </summary>
        public string DOB { get; set; }

        /// <summary>
        /// Set by GetGeolocationInfo; VerifyAccount reads its latitude and longitude.
        /// </summary>
        private Microsoft.Maui.Devices.Sensors.Location geoLocationInfo;

        [ObservableProperty]
        ObservableCollection<Lookup> states = new ObservableCollection<Lookup>();

        [ObservableProperty]
        ObservableCollection<Lookup> countries = new ObservableCollection<Lookup>();

        public UserVerificationPendingPageViewModel(IFFPCWebService calmedorWebService, ILocationService locationService)
        {
            this.calmedorWebService= calmedorWebService;
            this.locationService = locationService;
        }

        [RelayCommand]
        async Task AppearingAsync()
        {
            // Clears earlier results so the page starts empty each time it appears.
            ValidationMessage = string.Empty;
            States.Clear();
            Countries.Clear();
            IsBusy = true;

            var getLocation = await GetGeolocationInfo();

            // A false result means no location or an exception, which has already shown its own
            // alert, so the page stops loading.
            if (getLocation)
            {
                if (geoLocationInfo == null)
                {
                    var message = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                    await Application.Current.Windows[0].Page.DisplayAlert("Location not detected", message, "OK");
                    IsBusy = false;
                    return;
                }
            }
            else
            {
                IsBusy = false;
                return;
            }

            // Bounds the date picker relative to the present: at most 100 and at least 10 years
            // before now.
            MiniumDateOfBirth = DateTime.Now.AddYears(-100);
            MaximumDateOfBirth = DateTime.Now.AddYears(-10);

            if (string.IsNullOrEmpty(DOB))
            {
                // Default picker value with no query date, 30 years back, inside both bounds.
                DateOfBirth = DateTime.Now.AddYears(-30);
            }
            else
            {
                DateOfBirth = Convert.ToDateTime(DOB);
            }

            RegistrationViewModel registrationView = await calmedorWebService.GetRegistrationViewModel();

            // New collections replace the ones cleared above, raising change notifications for the
            // bound pickers.
            States = new ObservableCollection<Lookup>(registrationView.States);
            Countries = new ObservableCollection<Lookup>(registrationView.Countries);

            UserVerificationPendingInputModel userVerificationPendingInput = new(UserVerificationPendingEmail);

            var getUserVerificationPendingVM = await calmedorWebService.GetUserVerificationPendingVM(userVerificationPendingInput);

            // When the user is not found, the record stays unset and the pickers get no
            // preselection.
            if (getUserVerificationPendingVM.UserFound)
            {
                UserVerificationPendingVMObject = getUserVerificationPendingVM;

                // Matches on ShortName, the same field VerifyAccount writes back, so a stored code
                // with no lookup match leaves the picker unchanged.
                var state = States.Where<Lookup>((Lookup l) => l.ShortName == UserVerificationPendingVMObject.State).FirstOrDefault();
                var country = Countries.Where<Lookup>((Lookup l) => l.ShortName == UserVerificationPendingVMObject.Country).FirstOrDefault();

                if (state != null)
                {
                    State = state;
                }

                if (country != null)
                {
                    Country = country;
                }
            }

            IsBusy = false;
        }


        [RelayCommand]
        async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        [RelayCommand]
        async Task VerifyAccount()
        {
            ValidationMessage = string.Empty;

            // Picker choices go into the record before validation so the State and Country checks
            // see them.
            if (UserVerificationPendingVMObject != null)
            {
                if (State != null) { UserVerificationPendingVMObject.State = State.ShortName; }
                if (Country != null) { UserVerificationPendingVMObject.Country = Country.ShortName; }
            }

            var isValid = IsValid();

            if (!isValid)
            {
                return;
            }

            // Set only after validation passes, so a rejected form never shows the busy overlay.
            BusyGridIsVisible = true;
            IsBusy = true;

            var userVerificationPendingInputModel = new UserVerificationPendingInputModel(UserVerificationPendingVMObject);
            userVerificationPendingInputModel.SessionID = SiteSettings.SessionID;
            // Fixed month-first pattern with invariant culture, e.g. month 3 day 5 gives 03/05
            // then the four-digit year, whatever the device locale.
            userVerificationPendingInputModel.Dob = DateOfBirth.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            userVerificationPendingInputModel.Latitude = geoLocationInfo.Latitude;
            userVerificationPendingInputModel.Longitude = geoLocationInfo.Longitude;

            var responseModel = await calmedorWebService.VerifyUserIdentity(userVerificationPendingInputModel);

            // Navigation happens only when Status is true and ResultCode is 1000; any other result
            // shows the server message and stays on the page.
            if (responseModel.Status)
            {
                if (responseModel.ResultCode == 1000)
                {
                    // The absolute route resets the Shell stack to MyTeamsPage instead of pushing
                    // onto this page.
                    await Shell.Current.GoToAsync($"//{nameof(MyTeamsPage)}");
                }
                else
                {
                    ValidationMessage = responseModel.Message;
                }
            }
            else
            {
                ValidationMessage = responseModel.Message;
            }

            // Reached on every non-navigating path so the overlay and busy flag are cleared after
            // a failed verify.
            BusyGridIsVisible = false;
            IsBusy = false;
        }

        /// <summary>
        /// Checks fields in a fixed order and stops at the first gap, so ValidationMessage names
        /// only one missing field at a time.
        /// </summary>
        bool IsValid()
        {
            bool valid = true;

            if (UserVerificationPendingVMObject == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(UserVerificationPendingVMObject.FirstName))
            {
                ValidationMessage = "First Name is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(UserVerificationPendingVMObject.LastName))
            {
                ValidationMessage = "Last Name is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(UserVerificationPendingVMObject.Address))
            {
                ValidationMessage = "Address is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(UserVerificationPendingVMObject.City))
            {
                ValidationMessage = "City is required.";
                return false;
            }

            // Only null is rejected here; unlike the text fields, an empty string passes.
            if (UserVerificationPendingVMObject.State == null)
            {
                ValidationMessage = "State is required.";
                return false;
            }

            if (UserVerificationPendingVMObject.Country == null)
            {
                ValidationMessage = "Country is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(UserVerificationPendingVMObject.Zip))
            {
                ValidationMessage = "Zip is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(UserVerificationPendingVMObject.PhoneNumber1))
            {
                ValidationMessage = "Phone Number is required.";
                return false;
            }

            return valid;
        }

        /// <summary>
        /// Returns true only when a location came back; on exception it shows its own alert, so
        /// callers show nothing more for that case.
        /// </summary>
        private async Task<bool> GetGeolocationInfo()
        {
            try
            {
                // A null result is stored as well, replacing any earlier location.
                geoLocationInfo = await locationService.GetLocationAsync();

                if (geoLocationInfo == null) return false; else return true;
            }
            catch (Exception ex)
            {
                var message = $"We are unable to detect your location. Please email support@league-help.example with the following error: {ex.Message}";

                // A message containing Denied gets the restricted-jurisdiction text; any other
                // exception includes its raw message in the alert.
                if (ex.Message.IndexOf("Denied") > -1)
                {
                    message = $"We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                }

                await Application.Current.Windows[0].Page.DisplayAlert("Location not detected", message, "OK");
                return false;
            }
        }
    }
}

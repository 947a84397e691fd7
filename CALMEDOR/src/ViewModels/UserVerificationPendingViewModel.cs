/*
 * Runs a page where a user whose account awaits verification completes their identity details and
 * submits them. Shell navigation passes an email and an optional date of birth as query values. On
 * appearing, a device location must be found first; without one the method shows an alert and
 * stops. It then sets the birth-date range, loads state and country lists and the pending user's
 * details from the web API service, and preselects the matching state and country. Verifying
 * copies the picked state and country into the details, checks required fields, and sends them
 * with the session, birth date and coordinates.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell fills these two properties from navigation query parameters of the same names.
    /// </summary>
    [QueryProperty(nameof(UserVerificationPendingEmail), nameof(UserVerificationPendingEmail))]
    [QueryProperty(nameof(DOB), nameof(DOB))]
    public class UserVerificationPendingViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Set by GetGeolocationInfo. Appearing stops before loading the user's details while this
        /// is null, and VerifyAccount returns early without those details, so coordinates are sent
        /// only after a location was obtained.
        /// </summary>
        private Location geoLocationInfo = null;
        private UserVerificationPendingVM userVerificationPendingVMObject;
        private Lookup state;
        private Lookup country;
        private string validationMessage;
        private DateTime dateOfBirth;
        private DateTime miniumDateOfBirth;
        private DateTime maximumDateOfBirth;
        private bool busyGridIsVisible;
        #endregion

        #region Public Properties / Commands

        public string UserVerificationPendingEmail { get; set; }
        /// <summary>
        /// Raw date-of-birth text from the query. Appearing parses it with Convert.ToDateTime,
        /// which uses the current culture and throws on text it cannot parse.
        /// </summary>
        public string DOB { get; set; }

        /// <summary>
        /// Refilled from the registration lists on each appearance; State and Country hold the
        /// items picked from them.
        /// </summary>
        public ObservableRangeCollection<Lookup> States { get; set; }
        public ObservableRangeCollection<Lookup> Countries { get; set; }

        public UserVerificationPendingVM UserVerificationPendingVMObject
        {
            get => userVerificationPendingVMObject;
            set
            {
                SetProperty(ref userVerificationPendingVMObject, value);
            }
        }

        public Lookup State
        {
            get => state;
            set
            {
                SetProperty(ref state, value);
            }
        }

        public Lookup Country
        {
            get => country;
            set
            {
                SetProperty(ref country, value);
            }
        }

        public string ValidationMessage
        {
            get => validationMessage;
            set
            {
                SetProperty(ref validationMessage, value);
            }
        }

        public DateTime DateOfBirth
        {
            get => dateOfBirth;
            set
            {
                SetProperty(ref dateOfBirth, value);
            }
        }

        public DateTime MiniumDateOfBirth
        {
            get => miniumDateOfBirth;
            set
            {
                SetProperty(ref miniumDateOfBirth, value);
            }
        }

        public DateTime MaximumDateOfBirth
        {
            get => maximumDateOfBirth;
            set
            {
                SetProperty(ref maximumDateOfBirth, value);
            }
        }

        /// <summary>
        /// Shown only while VerifyAccount's request runs, kept apart from IsBusy, which Appearing
        /// also sets.
        /// </summary>
        public bool BusyGridIsVisible
        {
            get => busyGridIsVisible;
            set
            {
                SetProperty(ref busyGridIsVisible, value);
            }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand VerifyAccountCommand { get; }

        #endregion

        #region Public Constructors

        public UserVerificationPendingViewModel()
        {
            Title = "User Verification Pending";

            States = new ObservableRangeCollection<Lookup>();
            Countries = new ObservableRangeCollection<Lookup>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            VerifyAccountCommand = new AsyncCommand(VerifyAccount);
        }

        #endregion

        #region Private Methods

        private async Task Appearing()
        {
            // The lists are cleared first so that repeated appearances do not append duplicate
            // entries.
            ValidationMessage = string.Empty;
            States.Clear();
            Countries.Clear();

            IsBusy = true;

            // False means the lookup threw and GetGeolocationInfo has already shown an alert. True
            // with a null location means no position came back, which gets its own alert here.
            bool result = await GetGeolocationInfo();

            if (result)
            {
                if (geoLocationInfo == null)
                {
                    string message = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to ContosoFantasy.example’s Terms & Conditions.";

                    await Application.Current.MainPage.DisplayAlert("Location not detected", message, "OK");
                    IsBusy = false;

                    return;
                }
            }
            else
            {
                IsBusy = false;
                    
                return;
            }

            // Allowed birth dates run from 100 years to 10 years before now; with no DOB passed,
            // the picker starts 30 years back.
            MiniumDateOfBirth = DateTime.Now.AddYears(-100);
            MaximumDateOfBirth = DateTime.Now.AddYears(-10);

            if (string.IsNullOrEmpty(DOB))
            {
                DateOfBirth = DateTime.Now.AddYears(-30);
            }
            else
            {
                DateOfBirth = Convert.ToDateTime(DOB);
            }

            RegistrationViewModel registrationViewModel = await CALMEDORWebAPIService.GetRegistrationViewModel();
            States.AddRange(registrationViewModel.States);
            Countries.AddRange(registrationViewModel.Countries);

            UserVerificationPendingVM userVerificationPendingVM = await CALMEDORWebAPIService.GetUserVerificationPendingVM(new UserVerificationPendingInputModel(UserVerificationPendingEmail));

            // When the service reports no user, the details object is left unset, so VerifyAccount
            // has nothing to submit.
            if (userVerificationPendingVM.UserFound)
            {
                UserVerificationPendingVMObject = userVerificationPendingVM;

                // Matching is on ShortName, the same field VerifyAccount writes back; a stored
                // value absent from the lists leaves that picker without a selection.
                Lookup currentState = States.Where(l => l.ShortName == UserVerificationPendingVMObject.State).FirstOrDefault();
                Lookup currentCountry = Countries.Where(l => l.ShortName == UserVerificationPendingVMObject.Country).FirstOrDefault();

                if (currentState != null)
                {
                    State = currentState;
                }

                if (currentCountry != null)
                {
                    Country = currentCountry;
                }
            }

            IsBusy = false;
        }

        private async Task VerifyAccount()
        {
            ValidationMessage = string.Empty;

            if (UserVerificationPendingVMObject == null)
            {
                return;
            }

            // Only a picked state or country overwrites the loaded value; otherwise the value from
            // the service is kept and then checked by IsValid.
            if (State != null)
            {
                UserVerificationPendingVMObject.State = State.ShortName;
            }

            if (Country != null)
            {
                UserVerificationPendingVMObject.Country = Country.ShortName;
            }

            bool isValid = IsValid();

            if (!isValid)
            {
                return;
            }

            BusyGridIsVisible = true;
            IsBusy = true;

            // Sent as two-digit month and day and four-digit year, so the 7th of March becomes
            // 03/07 followed by the year.
            string dob = DateOfBirth.ToString("MM/dd/yyyy");

            ResponseModel verificationResponseModel = await CALMEDORWebAPIService.VerifyUserIdentity(new UserVerificationPendingInputModel(UserVerificationPendingVMObject)
            {
                SessionID = App.sessionID,
                Dob = dob,
                Latitude = geoLocationInfo.Latitude,
                Longitude = geoLocationInfo.Longitude
            });

            // The app navigates to the teams route only when Status is true and ResultCode is
            // 1000; any other outcome shows the server's message on the page.
            if (verificationResponseModel.Status)
            {
                if (verificationResponseModel.ResultCode == 1000)
                {
                    string navigateTo = "//MyTeamsPage";
                    await Shell.Current.GoToAsync(navigateTo);
                }
                else
                {
                    ValidationMessage = verificationResponseModel.Message;
                }
            }
            else
            {
                ValidationMessage = verificationResponseModel.Message;
            }

            BusyGridIsVisible = false;
            IsBusy = false;

        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so ValidationMessage names
        /// one missing field at a time. State and Country are tested for null only, while the other
        /// fields must be non-blank.
        /// </summary>
        private bool IsValid()
        {
            bool result = true;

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

            return result;
        }

        private async Task<bool> GetGeolocationInfo()
        {
            try
            {
                // The cached last known location is tried first. A fresh fix at Medium accuracy
                // with a 30-second timeout is requested only when no cached location exists, and
                // that request can still return null.
                geoLocationInfo = await Geolocation.GetLastKnownLocationAsync();

                if (geoLocationInfo == null)
                {
                    GeolocationRequest request = new GeolocationRequest
                    {
                        DesiredAccuracy = GeolocationAccuracy.Medium,
                        Timeout = TimeSpan.FromSeconds(30)
                    };

                    geoLocationInfo = await Geolocation.GetLocationAsync(request);
                }

                return true;
            }
            catch (Exception ex)
            {
                string message = "We are unable to detect your location. Please email support@contosofantasy.example with the following error: " + ex.Message;

                if (ex.Message.IndexOf("Denied") > -1)
                {
                    message = "We are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to ContosoFantasy.example’s Terms & Conditions.";
                }

                await Application.Current.MainPage.DisplayAlert("Location not detected", message, "OK");

                return false;
            }
        }

        #endregion
    }
}

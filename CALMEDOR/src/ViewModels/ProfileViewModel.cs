/*
 * Backs a profile page that reloads the signed-in user's profile, lookup lists and account balance
 * from the web API service each time the page appears. It then lets the user edit and save the
 * profile, open popups to change the email address or phone number, close or self-exclude the
 * account, and switch between a profile section and an account-transactions section. Appearing
 * fills the lookup collections and UserProfileVM, and UpdateUserProfile, IsValid and the popup
 * commands read them later, so those commands depend on a finished load. Every service request
 * carries the session ID held in App.sessionID.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.Forms;
using MvvmHelpers;
using MvvmHelpers.Commands;
using CALMEDOR.Shared.Models;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;

namespace CALMEDOR.ViewModels
{
    public class ProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// Both nav button styles start inactive; Appearing ends by calling ShowProfile, which
        /// switches the profile button to the active style.
        /// </summary>
        Style profileButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        Style accountTransactionsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

        /// <summary>
        /// Creates the lookup collections once, so bindings have a non-null source before any data
        /// arrives, and wraps each handler in an AsyncCommand for binding.
        /// </summary>
        public ProfileViewModel()
        {
            Title = "Profile";

            // lookups
            this.States = new ObservableRangeCollection<Lookup>();
            this.Countries = new ObservableRangeCollection<Lookup>();
            // Appearing fills DurationOptions with fixed self-exclusion periods rather than data
            // from the service.
            this.DurationOptions = new ObservableRangeCollection<Lookup>();

            // commands
            this.PageAppearingCommand = new AsyncCommand(Appearing);
            this.UpdateUserProfileCommand = new AsyncCommand(UpdateUserProfile);
            this.ShowConfirmChangeEmailAddressPopupCommand = new AsyncCommand(ShowConfirmChangeEmailAddressPopup);
            this.ShowConfirmChangePhoneNumberPopupCommand = new AsyncCommand(ShowConfirmChangePhoneNumberPopup);
            this.CloseYourAccountCommand = new AsyncCommand(CloseYourAccount);
            this.DeactivateYourAccountCommand = new AsyncCommand(DeactivateYourAccount);
            this.BackCommand = new AsyncCommand(Back);
            this.ShowProfileCommand = new AsyncCommand(ShowProfile);
            this.ShowAccountTransactionsCommand = new AsyncCommand(ShowAccountTransactions);
            this.WithdrawalFundsCommand = new AsyncCommand(WithdrawalFunds);
        }

        public ObservableRangeCollection<Lookup> States { get; set; }
        public ObservableRangeCollection<Lookup> Countries { get; set; }
        public ObservableRangeCollection<Lookup> DurationOptions { get; set; }

        /// <summary>
        /// Holds the editable profile returned by the service. The page binds into its properties,
        /// and UpdateUserProfile copies them back into the request, so edits live on this object
        /// until saved.
        /// </summary>
        UserProfileViewModel userProfileVM;
        public UserProfileViewModel UserProfileVM
        {
            get => userProfileVM;
            set => SetProperty(ref userProfileVM, value);
        }

        /// <summary>
        /// Selected state lookup. On load it is matched by ShortName against UserProfileVM.State,
        /// and its ShortName is what the update request sends.
        /// </summary>
        Lookup state;
        public Lookup State
        {
            get => state;
            set => SetProperty(ref state, value);
        }

        Lookup country;
        public Lookup Country
        {
            get => country;
            set => SetProperty(ref country, value);
        }

        /// <summary>
        /// Selected self-exclusion period; its ShortName holds the month count as text, for example
        /// "24" for the "2 Years" option.
        /// </summary>
        Lookup durationInMonths;
        public Lookup DurationInMonths
        {
            get => durationInMonths;
            set => SetProperty(ref durationInMonths, value);
        }

        /// <summary>
        /// The three password values go out with every profile update; IsValid compares NewPassword
        /// with ConfirmNewPassword only when NewPassword is non-empty.
        /// </summary>
        string currentPassword;
        public string CurrentPassword
        {
            get => currentPassword;
            set => SetProperty(ref currentPassword, value);
        }

        string newPassword;
        public string NewPassword
        {
            get => newPassword;
            set => SetProperty(ref newPassword, value);
        }

        string confirmNewPassword;
        public string ConfirmNewPassword
        {
            get => confirmNewPassword;
            set => SetProperty(ref confirmNewPassword, value);
        }

        /// <summary>
        /// Shows either the first failing validation rule or the service's failure text; it is
        /// cleared at the start of each load and each update.
        /// </summary>
        string updateUserProfileValidationMessage;
        public string UpdateUserProfileValidationMessage
        {
            get => updateUserProfileValidationMessage;
            set => SetProperty(ref updateUserProfileValidationMessage, value);
        }

        string selfExclusionValidationMessage;
        public string SelfExclusionValidationMessage
        {
            get => selfExclusionValidationMessage;
            set => SetProperty(ref selfExclusionValidationMessage, value);
        }

        /// <summary>
        /// The two style properties swap between the active and inactive nav link resources to mark
        /// which section is selected.
        /// </summary>
        public Style ProfileButtonStyle
        {
            get => profileButtonStyle;
            set => SetProperty(ref profileButtonStyle, value);
        }

        public Style AccountTransactionsButtonStyle
        {
            get => accountTransactionsButtonStyle;
            set => SetProperty(ref accountTransactionsButtonStyle, value);
        }

        bool profileUnderlineVisible;
        public bool ProfileUnderlineVisible
        {
            get => profileUnderlineVisible;
            set => SetProperty(ref profileUnderlineVisible, value);
        }

        bool accountTransactionsUnderlineVisible;
        public bool AccountTransactionsUnderlineVisible
        {
            get => accountTransactionsUnderlineVisible;
            set => SetProperty(ref accountTransactionsUnderlineVisible, value);
        }

        bool showProfileSection;
        public bool ShowProfileSection
        {
            get => showProfileSection;
            set => SetProperty(ref showProfileSection, value);
        }

        bool showAccountTransactionsSection;
        public bool ShowAccountTransactionsSection
        {
            get => showAccountTransactionsSection;
            set => SetProperty(ref showAccountTransactionsSection, value);
        }

        /// <summary>
        /// Starts true and is set from Xamarin.Essentials Connectivity during Appearing;
        /// WithdrawalFunds reads it to decide whether to navigate.
        /// </summary>
        bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set => SetProperty(ref networkConnectionFound, value);
        }

        /// <summary>
        /// Balance held as already formatted currency text for display.
        /// </summary>
        string accountBalance;
        public string AccountBalance
        {
            get => accountBalance;
            set => SetProperty(ref accountBalance, value);
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand UpdateUserProfileCommand { get; }
        public AsyncCommand ShowConfirmChangeEmailAddressPopupCommand { get; }
        public AsyncCommand ShowConfirmChangePhoneNumberPopupCommand { get; }
        public AsyncCommand CloseYourAccountCommand { get; }
        public AsyncCommand DeactivateYourAccountCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand ShowProfileCommand { get; }
        public AsyncCommand ShowAccountTransactionsCommand { get; }
        public AsyncCommand WithdrawalFundsCommand { get; }

        /// <summary>
        /// Runs each time the page appears: it resets the message and lookups, fetches the lookup
        /// lists and the profile, preselects state and country, loads the balance and finally shows
        /// the profile section.
        /// </summary>
        async Task Appearing()
        {
            UpdateUserProfileValidationMessage = string.Empty;

            // Reset collections 
            States.Clear();
            Countries.Clear();
            DurationOptions.Clear();

            // Get lookups
            var registrationViewModel = await CALMEDORWebAPIService.GetRegistrationViewModel();
            // Both awaits finish before the lookups are filled, because the state and country
            // preselection below needs the lookups and the profile together.
            UserProfileVM = await CALMEDORWebAPIService.GetUserProfile(new SessVarsInputModel(App.sessionID));

            // AddRange with the Add action raises a single collection-changed notification for the
            // batch instead of one per item; clearing above keeps repeated appearances from
            // duplicating entries.
            States.AddRange(registrationViewModel.States, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
            Countries.AddRange(registrationViewModel.Countries, System.Collections.Specialized.NotifyCollectionChangedAction.Add);

            // The first argument is the display text and the second becomes ShortName, which
            // DeactivateYourAccount parses as months; for example "5 Years" carries "60".
            DurationOptions.Add(new Lookup("3 Months", "3"));
            DurationOptions.Add(new Lookup("6 Months", "6"));
            DurationOptions.Add(new Lookup("9 Months", "9"));
            DurationOptions.Add(new Lookup("12 Months", "12"));
            DurationOptions.Add(new Lookup("2 Years", "24"));
            DurationOptions.Add(new Lookup("5 Years", "60"));
            DurationOptions.Add(new Lookup("10 Years", "120"));

            // Only full Internet access counts as connected; any other NetworkAccess value, such
            // as local or constrained access, gives false.
            this.networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;

            // Default State and Country filter
            var filteredState = States.Where(l => l.ShortName == UserProfileVM.State).FirstOrDefault();
            var filteredCountry = Countries.Where(l => l.ShortName == UserProfileVM.Country).FirstOrDefault();
            if (filteredState != null)
                State = filteredState;
            if (filteredCountry != null)
                Country = filteredCountry;

            // The response Data is converted to decimal and formatted with the "C2" currency
            // format of the current culture, so 1234.5 shows as "$1,234.50" under en-US.
            var responseModel = await CALMEDORWebAPIService.GetUserAccountBalance(new AddFundsInputModel(App.sessionID));
            AccountBalance = Convert.ToDecimal(responseModel.Data).ToString("C2");

            // show profile section
            await ShowProfile();
        }

        /// <summary>
        /// Applies the same Internet-only rule as Appearing to a connectivity change event.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
                this.networkConnectionFound = true;
            else
                this.networkConnectionFound = false;
        }

        /// <summary>
        /// Validation runs first and stops at the first failing rule. The request is built only
        /// afterwards, so State and Country, which IsValid checks for null, can be dereferenced
        /// here.
        /// </summary>
        async Task UpdateUserProfile()
        {
            UpdateUserProfileValidationMessage = string.Empty;

            // validate
            var valid = IsValid();            
            if (!valid)
                return;

            var model = new UserProfileInputModel
            {
                SessionID = App.sessionID,
                DisplayName = UserProfileVM.DisplayName,
                OldPassword = CurrentPassword,
                NewPassword = NewPassword,
                NewPasswordConfirm = ConfirmNewPassword,
                EmailAddress = UserProfileVM.EmailAddress,
                FirstName = UserProfileVM.FirstName,
                LastName = UserProfileVM.LastName,
                Address1 = UserProfileVM.Address1,
                Address2 = UserProfileVM.Address2,
                City = UserProfileVM.City,
                State = State.ShortName,
                Country = Country.ShortName,
                ZIP = UserProfileVM.ZIP,
                PhoneNumber = UserProfileVM.PhoneNumber
        };

            // On success the service message appears in an alert; on failure the same message goes
            // into the validation text instead.
            var responseModel = await CALMEDORWebAPIService.UpdateUserProfile(model);
            if (responseModel.Status)
                await Application.Current.MainPage.DisplayAlert("Account updated", responseModel.Message, "OK");
            else
                UpdateUserProfileValidationMessage = responseModel.Message;
        }

        /// <summary>
        /// Opens a popup bound to its own view model, seeded with the email address from the loaded
        /// profile; this class does not handle the popup's result.
        /// </summary>
        async Task ShowConfirmChangeEmailAddressPopup()
        {
            var confirmChangeEmailAddressPopup = new ConfirmChangeEmailAddressPopup();
            var confirmChangeEmailAddressPopupViewModel = new ConfirmChangeEmailAddressPopupViewModel { EmailAddress = UserProfileVM.EmailAddress};

            confirmChangeEmailAddressPopup.BindingContext = confirmChangeEmailAddressPopupViewModel;
            await PopupNavigation.Instance.PushAsync(confirmChangeEmailAddressPopup);
        }

        async Task ShowConfirmChangePhoneNumberPopup()
        {
            var confirmChangePhoneNumberPopup = new ConfirmChangePhoneNumberPopup();
            // The phone-number popup's view model is seeded with the profile's email address.
            var confirmChangePhoneNumberPopupViewModel = new ConfirmChangePhoneNumberPopupViewModel { EmailAddress = UserProfileVM.EmailAddress };

            confirmChangePhoneNumberPopup.BindingContext = confirmChangePhoneNumberPopupViewModel;
            await PopupNavigation.Instance.PushAsync(confirmChangePhoneNumberPopup);
        }

        /// <summary>
        /// Asks for confirmation first. The close request is sent only when OK is chosen, and the
        /// service message is then shown under a title that reflects the returned status.
        /// </summary>
        async Task CloseYourAccount()
        {
            string title = "Close Your Account";
            string message = "Are you sure you want to permanently delete your CALMEDOR account?";
            bool answer = await Application.Current.MainPage.DisplayAlert(title, message, "OK", "Cancel");

            if (answer)
            {
                var responseModel = await CALMEDORWebAPIService.CloseYourAccount(new SessVarsInputModel(App.sessionID));
                if (responseModel.Status)
                    await Application.Current.MainPage.DisplayAlert("Operation Complete", responseModel.Message, "OK");
                else
                    await Application.Current.MainPage.DisplayAlert("Operation Failed", responseModel.Message, "OK");
            }
        }

        /// <summary>
        /// Requires a duration selection before asking for confirmation, and reports a missing one
        /// through SelfExclusionValidationMessage.
        /// </summary>
        async Task DeactivateYourAccount()
        {
            SelfExclusionValidationMessage = string.Empty;
            if (DurationInMonths == null)
            {
                SelfExclusionValidationMessage = "Please select a self-exclusion duration period.";
                return;
            }

            string title = "Self Exclusion";
            string message = "Are you sure you want to deactivate your CALMEDOR account?";
            bool answer = await Application.Current.MainPage.DisplayAlert(title, message, "OK", "Cancel");
            // ShortName is parsed as whole months, for example "120" for ten years;
            // Convert.ToInt32 throws FormatException on non-numeric text, and every fixed option
            // added in Appearing is numeric.
            int durationInMonths = Convert.ToInt32(DurationInMonths.ShortName);

            if (answer)
            {
                var responseModel = await CALMEDORWebAPIService.DeactivateYourAccount(new SelfExclusionInputModel(App.sessionID, durationInMonths));                
                if (responseModel.Status)
                    await Application.Current.MainPage.DisplayAlert("Operation Complete", responseModel.Message, "OK");
                else
                    await Application.Current.MainPage.DisplayAlert("Operation Failed", responseModel.Message, "OK");
            }
        }

        /// <summary>
        /// ShowProfile and ShowAccountTransactions set the same six properties to opposite values,
        /// so one section, one underline and one active button are shown at a time. Neither method
        /// awaits anything, so each completes synchronously.
        /// </summary>
        async Task ShowProfile()
        {
            ProfileButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            AccountTransactionsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            ProfileUnderlineVisible = true;
            AccountTransactionsUnderlineVisible = false;
            ShowProfileSection = true;
            ShowAccountTransactionsSection = false;
        }

        /// <summary>
        /// Returns without navigating when the last check found no Internet access; otherwise
        /// navigates to the route registered under the WithdrawFundsPage name.
        /// </summary>
        async Task WithdrawalFunds()
        {
            if (!this.networkConnectionFound)
                return;

            var route = $"{nameof(WithdrawFundsPage)}";
            await Shell.Current.GoToAsync(route);
        }

        /// <summary>
        /// Mirror of ShowProfile, making the transactions button, underline and section the visible
        /// ones.
        /// </summary>
        async Task ShowAccountTransactions()
        {
            ProfileButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            AccountTransactionsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            ProfileUnderlineVisible = false;
            AccountTransactionsUnderlineVisible = true;
            ShowProfileSection = false;
            ShowAccountTransactionsSection = true;
        }

        /// <summary>
        /// Checks the required fields in a fixed order and returns at the first failure, so only
        /// one message shows at a time. For example, with both first and last name blank, only the
        /// first-name message appears. A value made only of whitespace counts as missing.
        /// </summary>
        bool IsValid()
        {
            bool isValid = true;

            if (String.IsNullOrWhiteSpace(UserProfileVM.DisplayName))
            {
                UpdateUserProfileValidationMessage = "Usernname is required.";
                return false;
            }

            if (String.IsNullOrWhiteSpace(UserProfileVM.FirstName))
            {
                UpdateUserProfileValidationMessage = "First Name is required.";
                return false;
            }

            if (String.IsNullOrWhiteSpace(UserProfileVM.LastName))
            {
                UpdateUserProfileValidationMessage = "Last Name is required.";
                return false;
            }

            if (String.IsNullOrWhiteSpace(UserProfileVM.Address1))
            {
                UpdateUserProfileValidationMessage = "Address is required.";
                return false;
            }

            if (String.IsNullOrWhiteSpace(UserProfileVM.City))
            {
                UpdateUserProfileValidationMessage = "City is required.";
                return false;
            }

            if (State == null)
            {
                UpdateUserProfileValidationMessage = "State is required.";
                return false;
            }

            if (Country == null)
            {
                UpdateUserProfileValidationMessage = "Country is required.";
                return false;
            }

            if (String.IsNullOrWhiteSpace(UserProfileVM.ZIP))
            {
                UpdateUserProfileValidationMessage = "Zip is required.";
                return false;
            }

            if (String.IsNullOrWhiteSpace(UserProfileVM.PhoneNumber))
            {
                UpdateUserProfileValidationMessage = "Phone Number is required.";
                return false;
            }

            // An empty or null NewPassword skips this check. Otherwise string.Equals compares
            // ordinally and case-sensitively, and a null ConfirmNewPassword counts as a mismatch.
            if (!String.IsNullOrEmpty(NewPassword) && !NewPassword.Equals(ConfirmNewPassword))
            {
                UpdateUserProfileValidationMessage = "Passowrd and Confirm Password do not match.";
                return false;
            }

            return isValid;
        }

        /// <summary>
        /// The ".." route makes Shell navigate back one level from the current page.
        /// </summary>
        async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }
    }
}

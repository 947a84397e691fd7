/*
 * Loads and edits the signed-in user's profile. Appearing clears the old state, then fetches
 * lookups, the profile and the account balance from the web service, fills the bindable fields and
 * shows the profile section. The other commands switch between the profile and transactions
 * sections and navigate away. They also validate and send profile changes, open popups to confirm
 * email or phone changes, and close or self-exclude the account once the user confirms an alert.
 * Every server request carries SiteSettings.SessionID and goes through the service passed to the
 * one-argument constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using CALMEDOR.Communications;
using CALMEDOR.Pages;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class ProfilePageViewModel : BaseViewModel
	{
        // *********
        // F I E L D S
        // *********
        private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// Both section flags start false, so neither section shows until Appearing calls
        /// ShowProfile. After that, the two show commands set the flags as a pair, so exactly one
        /// of them is true.
        /// </summary>
        [ObservableProperty]
        private bool showProfileSection;
        [ObservableProperty]
        private bool showAccountTransactionsSection;
        [ObservableProperty]
        private string updateUserProfileValidationMessage = string.Empty;
        [ObservableProperty]
        private string firstName;
        [ObservableProperty]
        private string lastName;
        [ObservableProperty]
        private string emailAddress;
        [ObservableProperty]
        private string displayName;
        [ObservableProperty]
        private string address1;
        [ObservableProperty]
        private string address2;
        [ObservableProperty]
        private string city;
        [ObservableProperty]
        private string zIP;
        [ObservableProperty]
        private string phoneNumber;
        [ObservableProperty]
        private string accountBalance;
        /// <summary>
        /// Appearing never fills the password fields. They go to the server as they are, and
        /// IsValid only checks that a non-empty NewPassword equals ConfirmNewPassword.
        /// </summary>
        [ObservableProperty]
        private string currentPassword;
        [ObservableProperty]
        private string newPassword;
        [ObservableProperty]
        private string confirmNewPassword;
        [ObservableProperty]
        private string selfExclusionValidationMessage;
        /// <summary>
        /// State and Country hold items taken from States and Countries, matched on ShortName.
        /// UpdateUserProfile sends only their ShortName.
        /// </summary>
        [ObservableProperty]
        private Lookup state;
        [ObservableProperty]
        private Lookup country;
        /// <summary>
        /// Chosen from DurationOptions. Its ShortName holds a month count as text, which
        /// DeactivateYourAccount parses.
        /// </summary>
        [ObservableProperty]
        private Lookup durationInMonths;
        /// <summary>
        /// Appearing replaces States, Countries and AccountTransactions with new instances, which
        /// raises change notification for the bound lists. It fills DurationOptions in place
        /// instead.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<Lookup> states = new ObservableCollection<Lookup>();
        [ObservableProperty]
        private ObservableCollection<Lookup> countries = new ObservableCollection<Lookup>();
        [ObservableProperty]
        private ObservableCollection<Lookup> durationOptions = new ObservableCollection<Lookup>();
        [ObservableProperty]
        private ObservableCollection<AccountTransactionMobileVM> accountTransactions = new ObservableCollection<AccountTransactionMobileVM>();

        // *********
        // C O N S T R U C T O R(S)
        // *********
        public ProfilePageViewModel()
        {
        }

        /// <summary>
        /// Every command that talks to the server uses the service stored here.
        /// </summary>
        public ProfilePageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        // *********
        // E V E N T   H A N D L E R S
        // *********

        [RelayCommand]
        private async Task Appearing()
        {
            // Clearing first keeps an old error, or lookups from an earlier visit, from stacking
            // up or lingering when the page appears again.
            UpdateUserProfileValidationMessage = string.Empty;
            States.Clear();
            Countries.Clear();
            DurationOptions.Clear();

            // The two requests run one after the other. The registration result supplies only the
            // state and country lookups used below.
            var registrationViewModel = await calmedorWebService.GetRegistrationViewModel();
            var upvm = await calmedorWebService.GetUserProfile(new SessVarsInputModel(SiteSettings.SessionID));

            // The new collections replace the ones cleared above, so the user's state and country
            // are matched against freshly loaded lists.
            States = new ObservableCollection<Lookup>(registrationViewModel.States);
            Countries = new ObservableCollection<Lookup>(registrationViewModel.Countries);

            // The display text is for the picker, and ShortName carries the month count. For
            // example, "2 Years" maps to "24" and "10 Years" maps to "120".
            DurationOptions.Add(new Lookup("3 Months", "3"));
            DurationOptions.Add(new Lookup("6 Months", "6"));
            DurationOptions.Add(new Lookup("9 Months", "9"));
            DurationOptions.Add(new Lookup("12 Months", "12"));
            DurationOptions.Add(new Lookup("2 Years", "24"));
            DurationOptions.Add(new Lookup("5 Years", "60"));
            DurationOptions.Add(new Lookup("10 Years", "120"));

            FirstName = upvm.FirstName;
            LastName = upvm.LastName;
            EmailAddress = upvm.EmailAddress;
            DisplayName = upvm.DisplayName;
            Address1 = upvm.Address1;
            Address2 = upvm.Address2;
            City = upvm.City;
            ZIP = upvm.ZIP;
            PhoneNumber = upvm.PhoneNumber;

            // The match is an exact ShortName comparison. If nothing matches, State or Country
            // keeps whatever it held before, which is null on the first visit, and IsValid then
            // reports it as required.
            var userState = States.Where(l => l.ShortName == upvm.State).FirstOrDefault();
            var userCountry = Countries.Where(l => l.ShortName == upvm.Country).FirstOrDefault();

            if (userState != null) {
            State = userState;
            }

            if (userCountry != null)
            {
                Country = userCountry;
            }

            AccountTransactions = new ObservableCollection<AccountTransactionMobileVM>(upvm.Transactions);

            // The balance is fetched separately from the profile and only affects the displayed
            // text.
            var response = await calmedorWebService.GetUserAccountBalance(new AddFundsInputModel(SiteSettings.SessionID));

            decimal balance;
            // For example, a Data value of "12.5" parses to 12.5 and is formatted with the current
            // culture's currency format to two decimals. In an en-US culture that gives "$12.50".
            // Any text that does not parse shows "$0".
            if (decimal.TryParse(response.Data.ToString(), out balance))
            {
                AccountBalance = balance.ToString("C2");
            }
            else
            {
                AccountBalance = "$0";
            }

            // Appearing always ends on the profile section, even if the transactions section was
            // open before.
            await ShowProfile();
        }

        [RelayCommand]
        private async Task Back()
        {
            // ".." is Shell's relative route for going back one level.
            await Shell.Current.GoToAsync("..");
        }

        [RelayCommand]
        private async Task ShowProfile()
        {
            ShowProfileSection = true;
            ShowAccountTransactionsSection = false;
        }

        [RelayCommand]
        private async Task ShowAccountTransactions()
        {
            ShowProfileSection = false;
            ShowAccountTransactionsSection = true;
        }

        [RelayCommand]
        private async Task WithdrawalFunds()
        {
            // This navigates by route name within Shell. No data is passed along.
            await Shell.Current.GoToAsync("withdrawfundspage");
        }


        [RelayCommand]
        private async Task UpdateUserProfile()
        {
            // The old message is cleared first so an earlier error does not stay on screen after a
            // new attempt.
            UpdateUserProfileValidationMessage = string.Empty;

            // IsValid ensures that State and Country are non-null, which the ShortName reads below
            // depend on.
            if (!IsValid())
            {
                return;
            }

            var inpm = new UserProfileInputModel();
            inpm.SessionID = SiteSettings.SessionID;
            inpm.DisplayName = DisplayName;
            // The password fields are sent even when empty. IsValid does not require them, so a
            // profile update without a password change still passes validation.
            inpm.OldPassword = CurrentPassword;
            inpm.NewPassword = NewPassword;
            inpm.NewPasswordConfirm = ConfirmNewPassword;
            inpm.EmailAddress = EmailAddress;
            inpm.FirstName = FirstName;
            inpm.LastName = LastName;
            inpm.Address1 = Address1;
            inpm.Address2 = Address2;
            inpm.City = City;
            inpm.State = State.ShortName;
            inpm.Country = Country.ShortName;
            inpm.ZIP = ZIP;
            inpm.PhoneNumber = PhoneNumber;

            var response = await calmedorWebService.UpdateUserProfile(inpm);
            // On success the server's message appears in an alert. On failure it appears inline.
            // The bound fields are not reloaded in either case.
            if (response.Status)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Account updated", response.Message, "OK");
            }
            else
            {
                UpdateUserProfileValidationMessage = response.Message;
            }
        }

        [RelayCommand]
        private async Task ShowConfirmChangeEmailAddressPopup()
        {
            // The popup gets its own view model, which shares this service and starts from the
            // current EmailAddress.
            var confirmChangeEmailAddressPopupViewModel = new ConfirmChangeEmailAddressPopupViewModel(calmedorWebService);
            confirmChangeEmailAddressPopupViewModel.EmailAddress = EmailAddress;
            var newPopup = new ConfirmChangeEmailAddressPopup(confirmChangeEmailAddressPopupViewModel);
            await MopupService.Instance.PushAsync(newPopup, true);
        }

        [RelayCommand]
        private async Task ShowConfirmChangePhoneNumberPopup()
        {
            var confirmChangePhoneNumberPopupViewModel = new ConfirmChangePhoneNumberPopupViewModel(calmedorWebService);
            // The phone-number popup is also seeded with EmailAddress, not PhoneNumber.
            confirmChangePhoneNumberPopupViewModel.EmailAddress = EmailAddress;
            var newPopup = new ConfirmChangePhoneNumberPopup(confirmChangePhoneNumberPopupViewModel);
            await MopupService.Instance.PushAsync(newPopup, true);
        }

        [RelayCommand]
        private async Task CloseYourAccount()
        {
            string title = "Close Your Account";
            string message = "Are you sure you want to permanently delete your CALMEDOR account?";
            // With two buttons, DisplayAlert returns true when "OK" is tapped. The close request
            // is sent only in that case.
            var result = await Application.Current.Windows[0].Page.DisplayAlert(title, message, "OK", "Cancel");
            if (result)
            {
                var response = await calmedorWebService.CloseYourAccount(new SessVarsInputModel(SiteSettings.SessionID));
                if (response.Status)
                {
                    await Application.Current.Windows[0].Page.DisplayAlert("Operation Complete", response.Message, "OK");
                }
                else
                {
                    await Application.Current.Windows[0].Page.DisplayAlert("Operation Failed", response.Message, "OK");
                }
            }
        }

        [RelayCommand]
        private async Task DeactivateYourAccount()
        {
            SelfExclusionValidationMessage = string.Empty;
            // A duration is required before the confirmation is shown. Without one, only the
            // inline message is set.
            if (DurationInMonths == null)
            {
                SelfExclusionValidationMessage = "Please select a self-exclusion duration period.";
                return;
            }

            var title = "Self Exclusion";
            var message = "Are you sure you want to deactivate your CALMEDOR account?";
            var result = await Application.Current.Windows[0].Page.DisplayAlert(title, message, "OK", "Cancel");
            // The conversion runs before the result is checked, so it happens even when the user
            // taps Cancel. Every ShortName in DurationOptions is an integer string, for example
            // "60" becomes 60.
            int durationMonths = Convert.ToInt32(DurationInMonths.ShortName);
            if (result)
            {
                var response = await calmedorWebService.DeactivateYourAccount(new SelfExclusionInputModel(SiteSettings.SessionID, durationMonths));
                if (response.Status)
                {
                    await Application.Current.Windows[0].Page.DisplayAlert("Operation Complete", response.Message, "OK");
                }
                else
                {
                    await Application.Current.Windows[0].Page.DisplayAlert("Operation Failed", response.Message, "OK");
                }
            }
        }

        // *********
        // H E L P E R   M E T H O D S
        // *********
        private bool IsValid()
        {
            // The checks run in a fixed order and stop at the first failure, so only one message
            // shows at a time. For example, if both City and ZIP are blank, only "City is
            // required." appears. The isValid variable is never changed from true.
            bool isValid = true;

            if (string.IsNullOrWhiteSpace(DisplayName))
            {
                UpdateUserProfileValidationMessage = "Usernname is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(FirstName))
            {
                UpdateUserProfileValidationMessage = "First Name is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(LastName))
            {
                UpdateUserProfileValidationMessage = "Last Name is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(Address1))
            {
                UpdateUserProfileValidationMessage = "Address is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(City))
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

            if (string.IsNullOrWhiteSpace(ZIP))
            {
                UpdateUserProfileValidationMessage = "Zip is required.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(PhoneNumber))
            {
                UpdateUserProfileValidationMessage = "Phone Number is required.";
                return false;
            }

            // When NewPassword is empty the comparison is skipped, so a ConfirmNewPassword on its
            // own is ignored. Equals is ordinal and case-sensitive, so "abc" and "ABC" count as a
            // mismatch.
            if (!string.IsNullOrEmpty(NewPassword) && !NewPassword.Equals(ConfirmNewPassword))
            {
                UpdateUserProfileValidationMessage = "Passowrd and Confirm Password do not match.";
                return false;
            }

            return isValid;
        }
    }
}

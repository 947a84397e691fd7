/*
 * Shows the user's balance and lets them request a withdrawal of funds by check, ACH or another
 * type. AppearingAsync must run first: it loads the balance and the withdrawal setup data, picks
 * the first withdrawal type and preselects state and country. WithdrawalTypeChanged swaps the type
 * through a popup, and SetupUIForWithdrawalType flips the ACH and check flags after each change.
 * WithdrawFunds validates the bound fields, builds a request shaped by the type, submits it, and
 * then either navigates back or shows the server message through ValidationMessage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Pages;
using Mopups.Services;
using System.Collections.ObjectModel;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class WithdrawFundsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared by every server call here and also handed to the popup's view model.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;

        public WithdrawFundsPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        #region setup

        /// <summary>
        /// Replaced wholesale in AppearingAsync rather than filled item by item.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<Lookup> states = [];

        [ObservableProperty]
        ObservableCollection<Lookup> countries = [];

        #endregion setup

        #region Properties to bind to
        [ObservableProperty]
        string accountBalance;

        /// <summary>
        /// Null until AppearingAsync finishes; WithdrawalTypeChanged and WithdrawFunds both read
        /// it, so they depend on that load having run.
        /// </summary>
        [ObservableProperty]
        WithdrawalRequestViewModel withdrawalRequestVM;

        [ObservableProperty]
        string withdrawalStateHeaderMessage;

        /// <summary>
        /// Its LookupID drives the field flags, the validation branches and the request shape: 1 is
        /// check and 2 is ACH, per the code's own comments.
        /// </summary>
        [ObservableProperty]
        Lookup withdrawalTypeSelected;

        /// <summary>
        /// Set only by SetupUIForWithdrawalType, which never leaves both this and CheckSelected
        /// true.
        /// </summary>
        [ObservableProperty]
        bool aCHSelected;

        [ObservableProperty]
        bool checkSelected;

        [ObservableProperty]
        bool requestAcknowledged;

        /// <summary>
        /// Any change also raises a change for ShowValidationMessage, so the message's visibility
        /// follows its text.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowValidationMessage))]
        string validationMessage;

        /// <summary>
        /// Raw user text; it is parsed only during validation and submit.
        /// </summary>
        [ObservableProperty]
        string withdrawalAmount;

        [ObservableProperty]
        string accountNumber;

        [ObservableProperty]
        string routingNumber;

        [ObservableProperty]
        Lookup state;

        [ObservableProperty]
        Lookup country;

        #endregion

        #region command initializers

        /// <summary>
        /// Runs each time the page appears and reloads everything, so returning to the page
        /// refreshes the balance and lists.
        /// </summary>
        [RelayCommand]
        async Task AppearingAsync()
        {
            // Empties the bound lists so old entries are not shown while the awaits below are
            // pending.
            States.Clear();
            Countries.Clear();

            // Get user balance
            ResponseModel responseModel = await calmedorWebService.GetUserAccountBalance(new AddFundsInputModel(SiteSettings.SessionID));

            decimal accountBalance;
            // Current-culture formatting: a balance of 1234.5 shows as "$1,234.50" under US
            // English. Data that does not parse as a decimal shows "$0".
            if (decimal.TryParse(responseModel.Data.ToString(), out accountBalance))
            {
                AccountBalance = accountBalance.ToString("C2");
            }
            else
            {
                AccountBalance = "$0";
            }

            // Get withdrawal request picklists and limits data
            var withdrawalRequestInputModel = new WithdrawalRequestInputModel(SiteSettings.SessionID);
            WithdrawalRequestVM = await calmedorWebService.GetWithdrawalRequestVM(withdrawalRequestInputModel);

            // Only form 101 entries count: section 1 is used when withdrawals are allowed, section
            // 2 when they are not. A later matching entry overwrites an earlier one.
            foreach (var formContent in WithdrawalRequestVM.MobileFormContent)
            {
                if (formContent.FormID == 101)
                {
                    if (WithdrawalRequestVM.AllowWithdrawals && formContent.SectionID == 1)
                    {
                        WithdrawalStateHeaderMessage = formContent.HtmlContent;
                    }
                    else if (!WithdrawalRequestVM.AllowWithdrawals && formContent.SectionID == 2)
                    {
                        WithdrawalStateHeaderMessage = formContent.HtmlContent;
                    }
                }
            }

            // Converts withdrawal information to a type with an ID and Display Value
            WithdrawalRequestVM.PopulateWithdrawalTypesAsLookup();

            //Default to the first withdrawal type, will let user pick via popup
            WithdrawalTypeSelected = WithdrawalRequestVM.WithdrawalTypesAsLookup[0];
            // Sets the field flags so the inputs for the default type are visible from the start.
            SetupUIForWithdrawalType();

            //Populate states and countries dropdowns
            States = new ObservableCollection<Lookup>(WithdrawalRequestVM.States);
            Countries = new ObservableCollection<Lookup>(WithdrawalRequestVM.Countries);

            //Preselect dropdowns to match the user's address info
            Lookup state = States.Where(l => l.ShortName == WithdrawalRequestVM.UserState).FirstOrDefault();
            Lookup country = Countries.Where(l => l.ShortName == WithdrawalRequestVM.UserCountry).FirstOrDefault();

            if (state != null)
            {
                State = state;
            }
            if (country != null)
            {
                Country = country;
            }
        }
        #endregion

        #region command implementations

        [RelayCommand]
        async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Derived from ValidationMessage: an empty or null message hides the message.
        /// </summary>
        public bool ShowValidationMessage => !string.IsNullOrEmpty(ValidationMessage);
        #endregion

        #region command initializers
        /// <summary>
        /// Opens the type picker and applies the user's choice.
        /// </summary>
        [RelayCommand]
        async Task WithdrawalTypeChanged()
        {
            int withdrawalTypeIDFromPopup;

            // A fresh popup view model each time, fed the same lookup list built in
            // AppearingAsync.
            LookupListPopupViewModel lookupListPopupViewModel = new LookupListPopupViewModel(calmedorWebService);
            lookupListPopupViewModel.ListTitle = "Withdrawal Type";
            lookupListPopupViewModel.ListItems = WithdrawalRequestVM.WithdrawalTypesAsLookup;
            LookupListPopup modalPage = new LookupListPopup(lookupListPopupViewModel);
            modalPage.BindingContext = lookupListPopupViewModel;

            // After the push, PopupClosedTask yields the popup's result as a string.
            await MopupService.Instance.PushAsync(modalPage);

            //This is the ID of the withdrawal type that the user selected in the option picklist popup (LookupListPopup)
            if (int.TryParse(await modalPage.PopupClosedTask, out withdrawalTypeIDFromPopup)
                && !withdrawalTypeIDFromPopup.Equals(WithdrawalTypeSelected.LookupID))
            {
                // Reached only when the result parses as an integer that differs from the current
                // ID. For example, with check (1) selected, "2" switches to ACH and its fields;
                // "1" or a non-numeric result changes nothing.
                WithdrawalTypeSelected = WithdrawalRequestVM.WithdrawalTypesAsLookup.FirstOrDefault(x => x.LookupID == withdrawalTypeIDFromPopup);

                SetupUIForWithdrawalType();
            }
        }

        /// <summary>
        /// Submits only when every validation rule passes; otherwise the first failure is already
        /// in ValidationMessage.
        /// </summary>
        [RelayCommand]
        async Task WithdrawFunds()
        {
            if (ValidateWithdrawalRequestInputFields())
            {
                // Validation has already parsed this same text with the same current-culture
                // rules.
                decimal withdrawalAmount = decimal.Parse(WithdrawalAmount);

                WithdrawalRequestInputModel withdrawalRequestInputModel;
                ResponseModel responseModel;

                switch (WithdrawalTypeSelected.LookupID)
                {
                    // A check request takes the address from the server's data, plus the State and
                    // Country the user picked, which validation required.
                    case 1: //Check
                        withdrawalRequestInputModel = new WithdrawalRequestInputModel(SiteSettings.SessionID
                            , withdrawalAmount
                            , 1 //Check ID value on front end
                            , WithdrawalRequestVM.UserAddress1
                            , WithdrawalRequestVM.UserAddress2
                            , WithdrawalRequestVM.UserCity
                            , State.ShortName
                            , Country.ShortName
                            , WithdrawalRequestVM.UserZip);
                        break;
                    // An ACH request sends the account and routing numbers the user typed.
                    case 2: //ACH
                        withdrawalRequestInputModel = new WithdrawalRequestInputModel(SiteSettings.SessionID
                            , withdrawalAmount
                            , 2 //ACH ID value on front end
                            , AccountNumber
                            , RoutingNumber);
                        break;
                    // Any other type sends only the session, the amount and the type ID.
                    default:
                        withdrawalRequestInputModel = new WithdrawalRequestInputModel(SiteSettings.SessionID
                            , withdrawalAmount
                            , WithdrawalTypeSelected.LookupID);
                        break;
                }

                responseModel = await calmedorWebService.SubmitWithdrawalRequest(withdrawalRequestInputModel);

                // Codes 1 and 2 confirm the submission and return to the previous page; 200 shows
                // the W9 alert and also returns. Any other code keeps the user here with the
                // server's message shown.
                switch (responseModel.ResultCode)
                {
                    case 1:
                    case 2:
                        await Application.Current.Windows[0].Page.DisplayAlert("Request submitted.", responseModel.Message, "OK");
                        await Shell.Current.GoToAsync("..");
                        break;
                    case 200:
                        await Application.Current.Windows[0].Page.DisplayAlert("W9 Form Required.", responseModel.Message, "OK");
                        await Shell.Current.GoToAsync("..");
                        break;
                    default:
                        ValidationMessage = responseModel.Message;
                        break;
                }
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// A type ID other than 1 or 2 leaves both flags false, which hides both field sets.
        /// </summary>
        private void SetupUIForWithdrawalType()
        {
            ACHSelected = false;
            CheckSelected = false;
            switch (WithdrawalTypeSelected.LookupID)
            {
                case 1:
                    CheckSelected = true;
                    break;

                case 2:
                    ACHSelected = true;
                    break;
            }
        }

        /// <summary>
        /// Returns at the first failing rule, so only one message shows at a time. Clearing the
        /// message first removes an earlier error once every rule passes.
        /// </summary>
        private bool ValidateWithdrawalRequestInputFields()
        {
            ValidationMessage = string.Empty;
            decimal withdrawalAmount;
            if (!decimal.TryParse(WithdrawalAmount, out withdrawalAmount))
            {
                ValidationMessage = "Withdrawal amount not a valid number.";
                return false;
            }

            // "0.99" fails this check, while "1" passes.
            if (withdrawalAmount < decimal.One)
            {
                ValidationMessage = "Withdrawal amount must be at least $1";
                return false;
            }

            // For ACH, the account number is checked first (non-empty, then digits only), and the
            // routing number after it.
            if (WithdrawalTypeSelected.LookupID == 2)
            {//ACH selected, Account Number and Routing Number must be filled out
                if (string.IsNullOrEmpty(AccountNumber))
                {
                    ValidationMessage = "Account number cannot be empty.";
                    return false;
                }

                if (!AccountNumber.IsDigitsOnly())
                {
                    ValidationMessage = "Account number can only contain digits.";
                    return false;
                }

                if (string.IsNullOrEmpty(RoutingNumber))
                {
                    ValidationMessage = "Routing number must be 9 digits.";
                    return false;
                }

                // "12345678" (8 characters) fails here; "123456789" passes if it is all digits.
                if (RoutingNumber.Length != 9)
                {
                    ValidationMessage = "Routing number must be 9 digits.";
                    return false;
                }

                if (!RoutingNumber.IsDigitsOnly())
                {
                    ValidationMessage = "Routing number can only contain digits.";
                    return false;
                }
            }

            // A check needs a state and a country because both go into the request's address.
            if (WithdrawalTypeSelected.LookupID == 1)
            {//Check selected, State and Country must be picked
                if (State == null)
                {
                    ValidationMessage = "State must be selected.";
                    return false;
                }

                if (Country == null)
                {
                    ValidationMessage = "Country must be selected.";
                    return false;
                }
            }

            // Checked last and for every withdrawal type, so the type-specific errors show before
            // this one.
            if (!RequestAcknowledged)
            {
                ValidationMessage = "You must acknowledge the withdrawal request terms.";
                return false;
            }

            return true;
        }

        #endregion
    }
}

/*
 * Backs the withdraw-funds page. Appearing subscribes to connectivity changes and calls Refresh,
 * which loads the balance and the withdrawal request data, picks the header message and first
 * withdrawal type, and preselects the user's state and country. Disappearing removes the
 * connectivity handler, so the two commands are expected to run in pairs. Choosing a withdrawal
 * type goes through a popup and SetupUIForWithdrawalType, which toggles the check and ACH flags.
 * WithdrawFunds validates the fields, builds a request shaped by the selected type, submits it and
 * either navigates back or shows the server's message.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class WithdrawFundsViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only while Appearing runs Refresh; WithdrawalTypeChanged returns without opening the
        /// popup while it is true.
        /// </summary>
        private bool loadingPage;

        private string accountBalance;

        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            // Raises a change for NetworkConnectionNotFound as well, because that property is
            // computed from the same field.
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        public bool NetworkConnectionNotFound => !networkConnectionFound; // Xaml can't bind to inverse properties??

        /// <summary>
        /// Holds the balance already formatted as currency text by Refresh, not a number.
        /// </summary>
        public string AccountBalance { get => accountBalance; set => SetProperty(ref accountBalance, value); }

        #region Withdrawal Request Details
        private string withdrawalAmount;

        public string WithdrawalAmount
        {
            get => withdrawalAmount;
            set => SetProperty(ref withdrawalAmount, value);
        }

        private string accountNumber;
        public string AccountNumber
        {
            get => accountNumber;
            set => SetProperty(ref accountNumber, value);
        }

        private string routingNumber;
        public string RoutingNumber
        {
            get => routingNumber;
            set => SetProperty(ref routingNumber, value);
        }

        private string withdrawalStateHeaderMessage;
        public string WithdrawalStateHeaderMessage
        {
            get => withdrawalStateHeaderMessage;
            set => SetProperty(ref withdrawalStateHeaderMessage, value);
        }

        private Lookup state;
        public Lookup State
        {
            get => state;
            set => SetProperty(ref state, value);
        }

        private Lookup country;
        public Lookup Country
        {
            get => country;
            set => SetProperty(ref country, value);
        }

        private string validationMessage;
        public string ValidationMessage
        {
            get => validationMessage;
            // Also notifies ShowValidationMessage and ValidationRowHeight, since both are computed
            // from this value and would otherwise show stale state.
            set
            {
                SetProperty(ref validationMessage, value);
                OnPropertyChanged(nameof(ShowValidationMessage));
                OnPropertyChanged(nameof(ValidationRowHeight));
            }
        }
        public bool ShowValidationMessage => !String.IsNullOrEmpty(ValidationMessage);

        /// <summary>
        /// Collapses the message row when there is no text; any non-empty message, such as
        /// "Withdrawal amount must be at least $1", gives a height of 40.
        /// </summary>
        public int ValidationRowHeight
        {
            get
            {
                if (string.IsNullOrEmpty(ValidationMessage))
                    return 0;
                return 40;
            }
        }

        private WithdrawalRequestViewModel withdrawalRequestVM;
        public WithdrawalRequestViewModel WithdrawalRequestVM
        {
            get => withdrawalRequestVM;
            set => SetProperty(ref withdrawalRequestVM, value);
        }

        private Lookup withdrawalTypeSelected;
        public Lookup WithdrawalTypeSelected
        {
            get => withdrawalTypeSelected;
            set => SetProperty(ref withdrawalTypeSelected, value);
        }

        private bool achSelected;

        /// <summary>
        /// ACHSelected and CheckSelected are written only by SetupUIForWithdrawalType, which leaves
        /// at most one of them true.
        /// </summary>
        public bool ACHSelected
        {
            get => achSelected;
            set => SetProperty(ref achSelected, value);
        }

        private bool checkSelected;

        public bool CheckSelected
        {
            get => checkSelected;
            set => SetProperty(ref checkSelected, value);
        }

        private bool requestAcknowledged;
        /// <summary>
        /// Must be true for ValidateWithdrawalRequestInputFields to pass, whatever the withdrawal
        /// type.
        /// </summary>
        public bool RequestAcknowledged
        {
            get => requestAcknowledged;
            set => SetProperty(ref requestAcknowledged, value);
        }
        #endregion Withdrawal Request Details

        public ObservableRangeCollection<Lookup> States { get; set; }
        public ObservableRangeCollection<Lookup> Countries { get; set; }
        public AsyncCommand PageAppearingCommand { get; }
        public Command PageDisappearingCommand { get; }
        public AsyncCommand WithdrawFundsBackCommand { get; }
        public AsyncCommand WithdrawFundsCommand { get; }
        public AsyncCommand WithdrawalTypeChangedCommand { get; }

        public WithdrawFundsViewModel()
        {
            Title = "Withdraw Funds";
            States = new ObservableRangeCollection<Lookup>();
            Countries = new ObservableRangeCollection<Lookup>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new Command(Disappearing);
            WithdrawFundsBackCommand = new AsyncCommand(Back);
            WithdrawFundsCommand = new AsyncCommand(WithdrawFunds);
            WithdrawalTypeChangedCommand = new AsyncCommand(WithdrawalTypeChanged);
        }

        /// <summary>
        /// Reads the current network state before subscribing, so the flag is correct even if no
        /// change event ever arrives. If Appearing ran twice without Disappearing, the handler
        /// would be attached twice and called twice per change.
        /// </summary>
        private async Task Appearing()
        {
            loadingPage = true;
            networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;

            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            await Refresh();
            loadingPage = false;

        }

        private void Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }

        /// <summary>
        /// Clears both collections first so that reappearing does not duplicate entries. The
        /// balance from responseModel.Data is converted to decimal and formatted with "C2" in the
        /// current culture; for example, 12.5 becomes $12.50 under en-US.
        /// </summary>
        private async Task Refresh()
        {
            States.Clear();
            Countries.Clear();

            ResponseModel responseModel = await CALMEDORWebAPIService.GetUserAccountBalance(new Shared.Models.AddFundsInputModel(App.sessionID));
            AccountBalance = Convert.ToDecimal(responseModel.Data).ToString("C2");
            WithdrawalRequestVM = await CALMEDORWebAPIService.GetWithdrawalRequestVM(new WithdrawalRequestInputModel(App.sessionID));
            // Only entries with FormID 101 are used: section 1 when withdrawals are allowed,
            // section 2 when they are not. If several entries match, the last one wins.
            foreach (var content in WithdrawalRequestVM.MobileFormContent)
            {
                if (content.FormID == 101)
                {
                    if (WithdrawalRequestVM.AllowWithdrawals && content.SectionID == 1)
                    {
                        WithdrawalStateHeaderMessage = content.HtmlContent;
                    }
                    else if (!WithdrawalRequestVM.AllowWithdrawals && content.SectionID == 2)
                    {
                        WithdrawalStateHeaderMessage = content.HtmlContent;
                    }
                }
            }

            // The lookup list must be populated before it is indexed, and it must hold at least
            // one entry; the first entry becomes the default type.
            WithdrawalRequestVM.PopulateWithdrawalTypesAsLookup();
            WithdrawalTypeSelected = WithdrawalRequestVM.WithdrawalTypesAsLookup[0];
            SetupUIForWithdrawalType();
            States.AddRange(WithdrawalRequestVM.States);

            Countries.AddRange(WithdrawalRequestVM.Countries);

            // Preselects the user's state and country by ShortName. If there is no match, State
            // and Country keep their previous values.
            var exists = States.Where(l => l.ShortName == WithdrawalRequestVM.UserState).FirstOrDefault();
            var x2 = Countries.Where(l => l.ShortName == WithdrawalRequestVM.UserCountry).FirstOrDefault();
            if (exists is not null)
                State = exists;
            if (x2 is not null)
                Country = x2;
        }

        /// <summary>
        /// Opens a popup listing the withdrawal types and waits until it closes. The result is
        /// acted on only if it parses as an int and differs from the current LookupID. An id with
        /// no matching lookup would set WithdrawalTypeSelected to null.
        /// </summary>
        private async Task WithdrawalTypeChanged()
        {
            if (loadingPage)
                return;

            LookupListPopup modalPage = new LookupListPopup();

            LookupListPopupViewModel lookupViewModel = new LookupListPopupViewModel();
            lookupViewModel.ListTitle = "Withdrawal Type";
            lookupViewModel.ListItems = WithdrawalRequestVM.WithdrawalTypesAsLookup;
            modalPage.BindingContext = lookupViewModel;

            await PopupNavigation.Instance.PushAsync(modalPage);
            string selectedValue = await modalPage.PopupClosedTask;  // Waits here until the user closes the modal page
            if (int.TryParse(selectedValue, out var withdrawalTypeIDFromPopup))
            {
                if (!withdrawalTypeIDFromPopup.Equals(WithdrawalTypeSelected.LookupID))
                {
                    WithdrawalTypeSelected = WithdrawalRequestVM.WithdrawalTypesAsLookup.FirstOrDefault(x => x.LookupID == withdrawalTypeIDFromPopup);
                    SetupUIForWithdrawalType();
                }
            }
        }

        /// <summary>
        /// Validation has already confirmed that WithdrawalAmount parses as a decimal of at least
        /// 1, so the Parse below uses the same text and culture and cannot fail on format.
        /// </summary>
        private async Task WithdrawFunds()
        {
            if (!ValidateWithdrawalRequestInputFields())
                return;

            decimal withdrawalAmount = decimal.Parse(WithdrawalAmount);
            WithdrawalRequestInputModel input;

            // Type 1, the type that sets CheckSelected, sends the user's address with the selected
            // State and Country short names; validation has ensured both are non-null. Type 2
            // sends the entered account and routing numbers. Any other type sends only the amount
            // and type id.
            switch (WithdrawalTypeSelected.LookupID)
            {
                case 1:
                    input = new WithdrawalRequestInputModel(App.sessionID, withdrawalAmount, 1,
                        WithdrawalRequestVM.UserAddress1, WithdrawalRequestVM.UserAddress2, WithdrawalRequestVM.UserCity, State.ShortName, Country.ShortName, WithdrawalRequestVM.UserZip);
                    break;
                case 2:
                    input = new WithdrawalRequestInputModel(App.sessionID, withdrawalAmount, 2, AccountNumber, RoutingNumber);
                    break;
                default:
                    input = new WithdrawalRequestInputModel(App.sessionID, withdrawalAmount, WithdrawalTypeSelected.LookupID);
                    break;
            }

            ResponseModel response = await CALMEDORWebAPIService.SubmitWithdrawalRequest(input);
            // Result codes 1 and 2 show a submitted alert, and 200 shows a W9 alert; each of these
            // then navigates back one level. Any other code keeps the page open and shows the
            // server message through ValidationMessage.
            switch (response.ResultCode)
            {
                case 1:
                case 2:
                    await App.Current.MainPage.DisplayAlert("Request submitted.", response.Message, "OK");
                    await Shell.Current.GoToAsync("..");
                    break;
                case 200:
                    await App.Current.MainPage.DisplayAlert("W9 Form Required.", response.Message, "OK");
                    await Shell.Current.GoToAsync("..");
                    break;
                default:
                    ValidationMessage = response.Message;
                    break;
            }
        }

        /// <summary>
        /// Clears both flags first so a previous selection never leaves two set; types other than 1
        /// and 2 leave both false.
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
        /// Clears the old message, then checks in a fixed order and stops at the first failure,
        /// leaving that message visible. For example, "0.50" parses but fails the at-least-1 check.
        /// For type 2, a routing number of "12345678a" passes the length-9 check and then fails the
        /// digits check. The acknowledgement is checked last, for every type.
        /// </summary>
        private bool ValidateWithdrawalRequestInputFields()
        {
            ValidationMessage = string.Empty;

            decimal amount;
            if (!decimal.TryParse(WithdrawalAmount, out amount))
            {
                ValidationMessage = "Withdrawal amount not a valid number.";
                return false;
            }

            if (amount < 1)
            {
                ValidationMessage = "Withdrawal amount must be at least $1";
                return false;
            }

            if (WithdrawalTypeSelected.LookupID == 1 && (State is null || Country is null))
            {
                ValidationMessage = "State and country must be selected.";
                return false;
            }

            if (WithdrawalTypeSelected.LookupID == 2)
            {
                if (string.IsNullOrEmpty(AccountNumber))
                {
                    ValidationMessage = "Account number cannot be empty."; ;
                    return false;
                }

                if (!AccountNumber.IsDigitsOnly())
                {
                    ValidationMessage = "Account number can only contain digits.";
                    return false;
                }

                if (string.IsNullOrEmpty(RoutingNumber))
                {
                    ValidationMessage = "Routing number must be 9 digits."; ;
                    return false;
                }

                if (RoutingNumber.Length != 9)
                {
                    ValidationMessage = "Routing number must be 9 digits."; ;
                    return false;
                }

                if (!RoutingNumber.IsDigitsOnly())
                {
                    ValidationMessage = "Routing number can only contain digits.";
                    return false;
                }
            }

            if (!RequestAcknowledged)
            {
                ValidationMessage = "You must acknowledge the withdrawal request terms.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Navigates up one level in the Shell stack without submitting anything.
        /// </summary>
        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }
    }
}

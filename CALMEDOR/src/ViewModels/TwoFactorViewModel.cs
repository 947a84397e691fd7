/*
 * Drives a two-factor sign-in screen. On appearing it loads the stored session, puts its ID in
 * App.sessionID and shows the user's current phone; the user can then send, resend or regenerate a
 * code and submit it for validation through the web API. Each API call carries App.sessionID, plus
 * the typed code for validation, so Appearing must set it before any other command runs. Integer
 * result codes from the API choose the status message and color and decide which of two grids and
 * which of two buttons are visible. A valid code navigates to the teams page.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class TwoFactorViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Session record read from local storage in Appearing. Its SessionID feeds App.sessionID.
        /// </summary>
        private AppSettings appSettings = null;
        private bool appSettingsEmpty = true;
        private bool networkConnectionFound = true;
        /// <summary>
        /// The pre-code grid and the code-entry grid are shown alternately. Sending a code swaps to
        /// the entry grid, and a result of 3 from GenerateNewCode swaps back.
        /// </summary>
        private bool showPreMFAGrid = true;
        private bool showInputMFAGrid = false;
        /// <summary>
        /// The resend and generate-new buttons are likewise shown one at a time. An expired or
        /// rejected code hides resend and shows generate, and a newly generated code reverses that.
        /// </summary>
        private bool showResendCode = true;
        private bool showGenerateNewCode = false;
        private string userInputMFA = string.Empty;
        private string currentUserPhone = string.Empty;
        private string mfaStatusMessagesColor;
        private string mfaStatusMesages;

        #endregion

        #region Public Properties

        public bool ShowPreMFAGrid
        {
            get => showPreMFAGrid;
            set => SetProperty(ref showPreMFAGrid, value);
        }
        public bool ShowInputMFAGrid
        {
            get => showInputMFAGrid;
            set => SetProperty(ref showInputMFAGrid, value);
        }
        public bool ShowResendCode
        {
            get => showResendCode;
            set => SetProperty(ref showResendCode, value);
        }
        public bool ShowGenerateNewCode
        {
            get => showGenerateNewCode;
            set => SetProperty(ref showGenerateNewCode, value);
        }

        public string CurrentUserPhone
        {
            get => currentUserPhone;
            set => SetProperty(ref currentUserPhone, value);
        }
        public string UserInputMFA
        {
            get => userInputMFA;
            set => SetProperty(ref userInputMFA, value);
        }
        public string MFAStatusMessagesColor
        {
            get => mfaStatusMessagesColor;
            set => SetProperty(ref mfaStatusMessagesColor, value);
        }
        public string MFAStatusMesages
        {
            get => mfaStatusMesages;
            set => SetProperty(ref mfaStatusMesages, value);
        }
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set => SetProperty(ref networkConnectionFound, value);
        }

        #endregion

        #region Commands

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand SendTwoFactorCodeCommand { get; }
        public AsyncCommand UpdateUsersPhoneNumberCommand { get; }
        public AsyncCommand ValidateMFACommand { get; }
        public AsyncCommand ResendMFACodeCommand { get; }
        public AsyncCommand GenerateNewMFACodeCommand { get; }

        #endregion

        #region Constructor

        public TwoFactorViewModel()
        {
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            SendTwoFactorCodeCommand = new AsyncCommand(SendCode);
            UpdateUsersPhoneNumberCommand = new AsyncCommand(UpdatePhoneNumber);
            ValidateMFACommand = new AsyncCommand(ValidateMFA);
            ResendMFACodeCommand = new AsyncCommand(ResendMFACode);
            GenerateNewMFACodeCommand = new AsyncCommand(GenerateNewCode);
        }

        #endregion

        #region Private Members

        private async Task Appearing()
        {

            networkConnectionFound = Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet ? true : false;

            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            // Counts stored settings records; appSettingsEmpty is true only when the count is 0.
            var nrRecsInAppSettings = await SessionService.GetNumRecsInAppSettings();

            appSettingsEmpty = (nrRecsInAppSettings == 0) ? true : false;

            // The stored session is read before any API call, because every call below is keyed by
            // App.sessionID.
            appSettings = await SessionService.GetSessionInfo();
            App.sessionID = appSettings.SessionID;

            // Fetches the phone on file so the screen can show where the code will go before the
            // user sends it.
            var phone = await CALMEDORWebAPIService.GetUsersCurrentPhone(new MFAInputModel
            {
                SessionID = App.sessionID
            });

            CurrentUserPhone = phone;
        }

        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private async Task SendCode()
        {

            var inputModel = new MFAInputModel();
            inputModel.SessionID = App.sessionID;

            // ResendMFA's result code picks the branch: 1 means the code was resent, 2 means it
            // had expired and a new one is created, and 3 means sending failed. Any other value
            // changes nothing on screen.
            int resultCode = await CALMEDORWebAPIService.ResendMFA(inputModel);

            if (resultCode == 1) // Code was resent
            {
                MFAStatusMesages = "The code has been sent to your device";
                MFAStatusMessagesColor = "Green";
                ShowInputMFAGrid = true;
                ShowPreMFAGrid = false;
            }

            else if (resultCode == 2) // Code was expired Re-Create Code
            {
                // The message and grid swap that follow match the code-1 case and do not depend on
                // what CreateMFACode returns.
                await CALMEDORWebAPIService.CreateMFACode(inputModel);
                MFAStatusMesages = "The code has been sent to your device";
                MFAStatusMessagesColor = "Green";
                ShowInputMFAGrid = true;
                ShowPreMFAGrid = false;

            }

            else if (resultCode == 3) // There was a send failure. The number is either disabled, not a valid SMS capable number, or the user entered a bad number.
            {
                // On a send failure only the message changes. The pre-code grid stays up so the
                // user can update the number.
                MFAStatusMesages = "Your current phone number is currently invalid, please update your phone number or contact support.";
                MFAStatusMessagesColor = "Red";


            }
        }

        /// <summary>
        /// Sends the typed code with the session ID. A result of 1 leaves the screen; any other
        /// result, not just 2, is shown as an incorrect code.
        /// </summary>
        private async Task ValidateMFA()
        {
            var inputModel = new MFAInputModel();
            inputModel.SessionID = App.sessionID;
            inputModel.MFACode = UserInputMFA;

            int resultCode = await CALMEDORWebAPIService.ValidateMFACode(inputModel);

            switch (resultCode)
            {
                case 1://Valid Code
                    var gotoReturnURL = "//MyTeamsPage";
                    // The leading // makes this an absolute Shell route, which resets the
                    // navigation stack to MyTeamsPage instead of pushing onto the two-factor page.
                    await Shell.Current.GoToAsync($"{gotoReturnURL}");
                    break;

                case 2:// Invalid Code
                default:
                    MFAStatusMesages = "The code you have entered is incorrect, please generate a new code.";
                    MFAStatusMessagesColor = "red";
                    ShowGenerateNewCode = true;
                    ShowResendCode = false;
                    break;

            }
        }

        /// <summary>
        /// Creates a fresh code. Unlike ResendMFA, this call returns an object whose ResultCode is
        /// read. Result 1 shows success, restores the resend button and clears the typed code;
        /// result 3 returns to the pre-code grid; other values change nothing.
        /// </summary>
        private async Task GenerateNewCode()
        {

            var inputModel = new MFAInputModel();
            inputModel.SessionID = App.sessionID;
            var result = await CALMEDORWebAPIService.CreateMFACode(inputModel);

            if (result.ResultCode == 1)
            {
                MFAStatusMesages = "The new code has been sent to your device.";
                MFAStatusMessagesColor = "Green";
                ShowGenerateNewCode = false;
                ShowResendCode = true;
                // Clears the old typed code so the box is empty for the new one.
                UserInputMFA = string.Empty;
            }

            else if (result.ResultCode == 3)
            {
                MFAStatusMesages = "Your current phone number is currently invalid, please update your phone number or contact support.";
                MFAStatusMessagesColor = "Red";
                ShowGenerateNewCode = false;
                ShowResendCode = true;
                ShowInputMFAGrid = false;
                ShowPreMFAGrid = true;
            }
        }

        /// <summary>
        /// Asks the API to resend the existing code. Result 2 means it expired, so the buttons flip
        /// to generate-new; result 1 only updates the message; other results change nothing.
        /// </summary>
        private async Task ResendMFACode()
        {

            int resultCode = await CALMEDORWebAPIService.ResendMFA(new MFAInputModel
            {
                SessionID = App.sessionID
            });

            if (resultCode == 2) //expired
            {
                //The code has expired so we will hide the resend button and display the generate button.
                MFAStatusMesages = "Your code has expired, please generate a new code.";
                MFAStatusMessagesColor = "Red";
                ShowResendCode = false;
                ShowGenerateNewCode = true;
            }
            else if (resultCode == 1) // resent
            {
                MFAStatusMesages = "Your code has been resent to your device.";
                MFAStatusMessagesColor = "Green";

            }
        }

        private async Task UpdatePhoneNumber()
        {

            // Offline, the command does nothing rather than attempt the profile request.
            if (!networkConnectionFound)
                return;


            // The profile is loaded only to pass the user's email address to the confirmation
            // popup.
            UserProfileViewModel uvm = await CALMEDORWebAPIService.GetUserProfile(new SessVarsInputModel(App.sessionID));

            var modalPage = new ConfirmChangePhoneNumberPopup();
            ConfirmChangePhoneNumberPopupViewModel confirmChangePhoneNumberPopupViewModel = new ConfirmChangePhoneNumberPopupViewModel
            {
                EmailAddress = uvm.EmailAddress,
            };

            modalPage.BindingContext = confirmChangePhoneNumberPopupViewModel;

            // Only the push is awaited, not the popup's closing, so this command finishes while
            // the popup is still open.
            await PopupNavigation.Instance.PushAsync(modalPage);

        }

        /// <summary>
        /// Updates the backing field that UpdatePhoneNumber checks, without raising the
        /// NetworkConnectionFound property change.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
                this.networkConnectionFound = true;
            else
                this.networkConnectionFound = false;
        }

        /// <summary>
        /// Returns a six-digit numeric code as text, drawn from a cryptographic random source and
        /// never made of one repeated digit.
        /// </summary>
        private static string GenerateNumber()
        {

            string thisCode;
            // GetInt32's upper bound is exclusive, so values run from 0 to 999999. D6 left-pads
            // with zeros to exactly six digits; for example, 4217 becomes 004217.
            var intRand = System.Security.Cryptography.RandomNumberGenerator.GetInt32(0, 1000000); // creates a number between 0 and 1000000
            thisCode = intRand.ToString("D6");
            // A code whose digits are all alike, such as 000000 or 555555, has one distinct
            // character and is replaced by a recursive draw.
            if (thisCode.Distinct().Count() == 1)
            {
                thisCode = GenerateNumber();
            }

            if (thisCode.Length == 5)
                thisCode = string.Format("{0:000000}", thisCode);

            return thisCode;
        }

        #endregion
    }
}

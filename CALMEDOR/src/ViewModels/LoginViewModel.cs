/*
 * Runs the sign-in flow. On appearance it syncs a session ID between local app settings and the
 * web API, and goes straight to the teams page if that session is already logged in. Otherwise it
 * takes email and password, checks them with a pre-MFA call, and either logs in directly or
 * switches the page to a code-entry view. ShowLoginView and ShowMFAView choose which half of the
 * page is visible, while ShowResendCode and ShowGenerateNewCode swap the two code-recovery
 * actions. The credentials stay in fields between steps because the final login after code
 * validation sends them again, together with the App.sessionID set in Appearing.
 */
#nullable enable
using System;
using System.Threading.Tasks;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts on the credential view; Login turns it off when the account needs a code.
        /// </summary>
        private bool showLoginView = true;

        private string? emailAddress;
        public string? EmailAddress
        {
            get => emailAddress;
            set => SetProperty(ref emailAddress, value);
        }
        private string? password;
        public string? Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }
        private string? loginValidationMessage;
        public string? LoginValidationMessage
        {
            get => loginValidationMessage;
            set => SetProperty(ref loginValidationMessage, value);
        }

        public bool ShowLoginView
        {
            get => showLoginView;
            set => SetProperty(ref showLoginView, value);
        }
        private bool showMFAView;
        public bool ShowMFAView
        {
            get => showMFAView;
            set => SetProperty(ref showMFAView, value);
        }
        /// <summary>
        /// The resend and generate-new actions are shown one at a time, and ResendMFACode,
        /// ValidateMFA and GenerateNewCode flip between them.
        /// </summary>
        private bool showResendCode = true;
        public bool ShowResendCode
        {
            get => showResendCode;
            set => SetProperty(ref showResendCode, value);
        }
        private bool showGenerateNewCode;
        public bool ShowGenerateNewCode
        {
            get => showGenerateNewCode;
            set => SetProperty(ref showGenerateNewCode, value);
        }
        private string? userInputMFA;
        public string? UserInputMFA
        {
            get => userInputMFA;
            set => SetProperty(ref userInputMFA, value);
        }
        private string? mfaStatusMessages;
        public string? MFAStatusMessages
        {
            get => mfaStatusMessages;
            set => SetProperty(ref mfaStatusMessages, value);
        }
        private string? mfaStatusMessagesColor;
        /// <summary>
        /// Holds a color name, "Red" or "Green" as set below, for the status text.
        /// </summary>
        public string? MFAStatusMessagesColor
        {
            get => mfaStatusMessagesColor;
            set => SetProperty(ref mfaStatusMessagesColor, value);
        }

        private AppSettings? appSettings;
        /// <summary>
        /// Decides in Appearing whether the session row is inserted or updated.
        /// </summary>
        private bool appSettingsEmpty = true;

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand SignInCommand { get; }
        public AsyncCommand RegisterCommand { get; }
        public AsyncCommand ForgotPasswordCommand { get; }
        public AsyncCommand ValidateMFACommand { get; }
        public AsyncCommand ResendMFACodeCommand { get; }
        public AsyncCommand GenerageNewMFACodeCommand { get; }
        
        public LoginViewModel()
        {
            PageAppearingCommand = new AsyncCommand(Appearing);
            SignInCommand = new AsyncCommand(Login);
            RegisterCommand = new AsyncCommand(Register);
            ForgotPasswordCommand = new AsyncCommand(ForgotPassword);
            ValidateMFACommand = new AsyncCommand(ValidateMFA);
            ResendMFACodeCommand = new AsyncCommand(ResendMFACode);
            GenerageNewMFACodeCommand = new AsyncCommand(GenerateNewCode);
        }

        private async Task Appearing()
        {   
            // Zero stored rows means the session ID returned below must be added rather than
            // updated.
            int numRecs = await SessionService.GetNumRecsInAppSettings();
            appSettingsEmpty = numRecs == 0;

            appSettings = await SessionService.GetSessionInfo();
            // The locally stored session ID is published first and later replaced by the one the
            // server returns in SessVars.
            App.sessionID = appSettings.SessionID;

            // The server resolves the stored settings into current session variables, including
            // whether that session is already logged in.
            SessVars sessVars = await CALMEDORWebAPIService.GetSessVars(appSettings);

            if (appSettingsEmpty)
            {
                await SessionService.AddSessionInfo(sessVars.SessionID);
            }
            else
            {
                await SessionService.UpdateSessionInfo(sessVars.SessionID);
            }

            App.sessionID = sessVars.SessionID;

            // An already logged-in session goes to the absolute teams route, which replaces the
            // navigation stack; the fields below are still cleared afterwards.
            if (sessVars.IsLoggedIn)
            {
                string route = "//MyTeamsPage";
                await Shell.Current.GoToAsync(route);
            }

            EmailAddress = String.Empty;
            Password = String.Empty;
            LoginValidationMessage = String.Empty;        
        }
        private async Task Login()
        {
            // Null, empty or whitespace-only input is rejected locally with no server call.
            if(string.IsNullOrWhiteSpace(emailAddress) || string.IsNullOrWhiteSpace(password))
            {
                LoginValidationMessage = "Invalid email/password";
                return;
            }
            
            LoginCredentialsInputModel inputModel = new LoginCredentialsInputModel();
            inputModel.SessionID = App.sessionID;
            inputModel.Email = emailAddress;
            inputModel.Password = password;

            // This step only checks the credentials; the full Login call follows either right away
            // when no code is required or after a valid code.
            ResponseModel response = await CALMEDORWebAPIService.LoginPreMFA(inputModel);

            if(response.Status == true)
            {
                // Status says whether the check itself worked; Data, read with Convert.ToBoolean,
                // says whether this account requires a code.
                ResponseModel mfaResponse = await CALMEDORWebAPIService.CheckMFALoginPage(new MFAInputModel(emailAddress));

                if (mfaResponse.Status)
                {
                    if (Convert.ToBoolean(mfaResponse.Data))
                    {
                        // Status 2 leads to creating a fresh code and 3 to the invalid-phone
                        // message; any other value just switches to the code view.
                        int mfaStatus = await CALMEDORWebAPIService.ResendMFA(new MFAInputModel(emailAddress));
                        if (mfaStatus == 2)
                        {
                            await CALMEDORWebAPIService.CreateMFACode(new MFAInputModel(emailAddress));
                        }
                        else if (mfaStatus == 3)
                        {
                            MFAStatusMessagesColor = "Red";
                            MFAStatusMessages = "Your phone number is currently invalid. please update your number via the web application or contact support.";
                        }

                        // The code view is shown whatever status came back, so the user can still
                        // resend or generate a code.
                        ShowMFAView = true;
                        ShowLoginView = false;
                    }
                    else if (!Convert.ToBoolean(mfaResponse.Data))
                    {
                        await CALMEDORWebAPIService.Login(inputModel);
                        string route = "//MyTeamsPage";
                        await Shell.Current.GoToAsync(route);
                    }
                }
                else
                {
                    LoginValidationMessage = "MFA authentication has failed, please contact support";
                }
                
                // Runs after every successful credential check, with or without a code step,
                // sending the session, app version, platform name and OS version.
                var version = DeviceInfo.VersionString;
                var platform = DeviceInfo.Platform;
                await CALMEDORWebAPIService.CheckAppDownloadTracker(new AppDownloadTrackerInputModel(App.sessionID, App.appVersion, platform.ToString(), version));
            }
            else
            {

                // ResultCode 6 leads to the verification pending page, with the email as a query
                // value; the server message is still set here afterwards.
                if (response.ResultCode == 6)
                {
                    string route = $"UserVerificationPendingPage?UserVerificationPendingEmail=" + emailAddress;
                    await Shell.Current.GoToAsync(route);
                }

                LoginValidationMessage = response.Message;
            }
        }

        private async Task Register()
        {
            // Relative routes push these pages onto the current navigation stack.
            await Shell.Current.GoToAsync($"RegistrationPage");
        }

        private async Task ForgotPassword()
        {
            await Shell.Current.GoToAsync($"ForgotPasswordPage");
        }

        private async Task ResendMFACode()
        {
            // The same call used during sign-in: status 2 swaps the resend action for generate-new
            // with an expiry message, 1 confirms the resend, and other values leave the messages
            // unchanged.
            int mfaStatus = await CALMEDORWebAPIService.ResendMFA(new MFAInputModel(emailAddress));

            if(mfaStatus == 2)
            {
                MFAStatusMessagesColor = "Red";
                MFAStatusMessages = "Your code has expired, please generate a new code.";
                ShowResendCode = false;
                ShowGenerateNewCode = true;
            }
            else if (mfaStatus == 1)
            {
                MFAStatusMessagesColor = "Green";
                MFAStatusMessages = "Your code has been resent to your device";
            }
        }
        private async Task ValidateMFA()
        {
            // Sends the email with the typed code; only status 1 is treated as valid.
            int mfaStatus = await CALMEDORWebAPIService.ValidateMFACode(new MFAInputModel(emailAddress, UserInputMFA));

            switch(mfaStatus)
            {
                case 1:
                    // Completes the login by sending the credentials kept from the first step
                    // along with the current session ID.
                    await CALMEDORWebAPIService.Login(new LoginCredentialsInputModel() { SessionID = App.sessionID, Email = emailAddress, Password = password});
                    string route = "//MyTeamsPage";
                    await Shell.Current.GoToAsync(route);
                    break;
                // Status 2 and every other value share this branch, asking the user to generate a
                // new code.
                case 2:
                default:
                    MFAStatusMessagesColor = "Red";
                    MFAStatusMessages = "The code you have entered is incorrect, please generate a new code.";
                    ShowGenerateNewCode = true;
                    ShowResendCode = false;
                    break;
            }
        }
        private async Task GenerateNewCode()
        {
            // Brings back the resend action and clears the typed code, so the next attempt starts
            // from an empty field.
            await CALMEDORWebAPIService.CreateMFACode(new MFAInputModel(emailAddress));
            MFAStatusMessagesColor = "Green";
            MFAStatusMessages = "Your new code has been sent to your device.";
            ShowGenerateNewCode = false;
            ShowResendCode = true;
            UserInputMFA = string.Empty;
        }

    }
}

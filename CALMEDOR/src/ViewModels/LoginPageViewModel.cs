/*
 * Runs the sign-in screen and its second-factor step against a web service, switching between two
 * views with the ShowLoginView and ShowMFAView flags. SignInAsync checks the credentials with a
 * pre-MFA call, then either finishes at once through CompleteLogin or opens the code view. In the
 * second case ValidateMFA later finishes the same login using the email and password still held in
 * the form properties. GenerateNewMFACode and ResendMFACode set a coloured status line and choose
 * which of the two code buttons is visible. The session ID in SiteSettings goes out with the login
 * requests, and CompleteLogin writes the logged-in flag and user ID back there.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;


namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class LoginPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Set once by the constructor; every server call in this view model goes through it.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// Starts true so the credentials form shows first; SignInAsync clears it and sets
        /// ShowMFAView when a code is required.
        /// </summary>
        [ObservableProperty]
        public bool showLoginView = true;

        [ObservableProperty]
        public bool showMFAView;

        [ObservableProperty]
        public string emailAddress = string.Empty;

        [ObservableProperty]
        public string password = string.Empty;

        [ObservableProperty]
        public string loginValidationMessage = string.Empty;

        [ObservableProperty]
        public string userInputMFA = string.Empty;

        [ObservableProperty]
        public string mFAStatusMessages = string.Empty;

        [ObservableProperty]
        public Color mFAStatusMessagesColor = Colors.Black;

        /// <summary>
        /// Every method that sets ShowGenerateNewCode also sets ShowResendCode to the opposite
        /// value, and the initial values are opposite too, so only one code button shows at a time.
        /// </summary>
        [ObservableProperty]
        public bool showGenerateNewCode = false;

        [ObservableProperty]
        public bool showResendCode = true;

        public LoginPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
            EmailAddress = string.Empty;
            Password = string.Empty;
            LoginValidationMessage = string.Empty;
        }

        [RelayCommand]
        public async Task ForgotPassword() => await Shell.Current.GoToAsync("forgotpasswordpage");

        [RelayCommand]
        public async Task Register() => await Shell.Current.GoToAsync("registrationpage");

       
        [RelayCommand]
        public async Task SignInAsync()
        {
            // Whitespace-only input counts as empty, so no request is sent and the message is set
            // at once.
            if (string.IsNullOrWhiteSpace(EmailAddress) || string.IsNullOrWhiteSpace(Password))
            {
                LoginValidationMessage = "Invalid email/password";
                return;
            }

            LoginCredentialsInputModel inputModel = new LoginCredentialsInputModel();
            inputModel.SessionID = SiteSettings.SessionID;
            inputModel.Email = EmailAddress;
            inputModel.Password = Password;

            // Only the pre-MFA response and the MFA check decide success; the result of Login
            // itself is not inspected.
            ResponseModel response = await calmedorWebService.LoginPreMFA(inputModel);
            if (response.Status)
            {
                // This check runs only after the credentials have passed; if it fails, the login
                // view stays visible and shows the support message.
                ResponseModel mfaResponse = await calmedorWebService.CheckMFALoginPage(new MFAInputModel(EmailAddress));
                if (!mfaResponse.Status)
                {
                    LoginValidationMessage = "MFA authentication has failed, please contact support";
                }
                // Data tells whether this email needs a code: the code view opens and Login waits
                // for ValidateMFA. Status 2 from the resend asks for a fresh code, 3 means the phone
                // is invalid.
                else if (Convert.ToBoolean(mfaResponse.Data))
                {
                    // A resend is tried before a new code is made, and only status 2 calls
                    // CreateMFACode. The code view opens whatever status comes back, including 3.
                    int mfaStatus = await calmedorWebService.ResendMFA(new MFAInputModel(EmailAddress));
                    if (mfaStatus == 2)
                    {
                        await calmedorWebService.CreateMFACode(new MFAInputModel(EmailAddress));
                    }
                    else if (mfaStatus == 3)
                    {
                        MFAStatusMessagesColor = Colors.Red;
                        MFAStatusMessages = "Your phone number is currently invalid. please update your number via the web application or contact support.";
                    }
                    ShowMFAView = true;
                    ShowLoginView = false;
                }
                else
                {
                    await CompleteLogin(inputModel);
                }

                // Runs after every successful pre-MFA response, whether the MFA check failed, a
                // code is pending or the login already finished. It sends the session, the stored
                // app version, the platform name and the device's version string.
                string appVersion = DeviceInfo.Current.VersionString;
                DevicePlatform devPlatform = DeviceInfo.Current.Platform;
                AppDownloadTrackerInputModel appDownloadTrackerInputModel = new AppDownloadTrackerInputModel(SiteSettings.SessionID, SiteSettings.AppVersion, devPlatform.ToString(), appVersion);
                await calmedorWebService.CheckAppDownloadTracker(appDownloadTrackerInputModel);
            }
            else
            {
                // Result code 6 navigates to registration with the email in the query string, and
                // the server's message is still set afterwards.
                if (response.ResultCode == 6)
                {
                    string route = "registrationpage?UserVerificationPendingEmail=" + EmailAddress;
                    await Shell.Current.GoToAsync(route);
                }
                LoginValidationMessage = response.Message;
            }
        }

        /// <summary>
        /// Logs in with credentials the server has accepted, reads the session and opens My Teams.
        /// </summary>
        async Task CompleteLogin(LoginCredentialsInputModel inputModel)
        {
            // The Login result is discarded; the session variables read next supply the user ID
            // stored in SiteSettings.
            await calmedorWebService.Login(inputModel);
            var sessVarsResult = await calmedorWebService.GetSessVars(SiteSettings.SessionID);
            SiteSettings.IsLoggedIn = true;
            SiteSettings.SiteUserID = sessVarsResult.SiteUserID;
            // The leading // makes this an absolute Shell route, which replaces the navigation
            // stack instead of pushing onto the login page.
            await Shell.Current.GoToAsync("//MyTeamsPage");
        }

        [RelayCommand]
        public async Task GenerateNewMFACode()
        {
            // The buttons go back to the resend state, and clearing UserInputMFA drops the
            // rejected code so the next entry starts empty.
            await calmedorWebService.CreateMFACode(new MFAInputModel(EmailAddress));
            MFAStatusMessagesColor = Colors.Green;
            MFAStatusMessages = "Your new code has been sent to your device.";
            ShowGenerateNewCode = false;
            ShowResendCode = true;
            UserInputMFA = string.Empty;
        }

        [RelayCommand]
        public async Task ValidateMFA()
        {
            // Only 1 accepts the code; the password kept from the form then finishes the login.
            if (await calmedorWebService.ValidateMFACode(new MFAInputModel(EmailAddress, UserInputMFA)) == 1)
            {
                await CompleteLogin(new LoginCredentialsInputModel { SessionID = SiteSettings.SessionID, Email = EmailAddress, Password = Password });
            }
            else
            {
                MFAStatusMessagesColor = Colors.Red;
                MFAStatusMessages = "The code you have entered is incorrect, please generate a new code.";
                // After a wrong code the resend button is hidden, so the next step offered is a
                // fresh code through GenerateNewMFACode.
                ShowGenerateNewCode = true;
                ShowResendCode = false;
            }
        }

        [RelayCommand]
        public async Task ResendMFACode()
        {
            // Status 2 means the code has expired and only a new code helps; 1 means it was resent.
            int mfaStatus = await calmedorWebService.ResendMFA(new MFAInputModel(EmailAddress));
            // Any status other than 1 or 2 leaves the message and both buttons unchanged.
            if (mfaStatus == 2)
            {
                MFAStatusMessagesColor = Colors.Red;
                MFAStatusMessages = "Your code has expired, please generate a new code.";
                ShowResendCode = false;
                ShowGenerateNewCode = true;
            }
            else if (mfaStatus == 1)
            {
                MFAStatusMessagesColor = Colors.Green;
                MFAStatusMessages = "Your code has been resent to your device";
            }
        }
    }
}

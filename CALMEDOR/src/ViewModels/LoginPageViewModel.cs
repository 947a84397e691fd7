using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;


namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class LoginPageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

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

        [ObservableProperty]
        public bool showGenerateNewCode = false;

        [ObservableProperty]
        public bool showResendCode = false;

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
            // Whitespace-only input counts as empty, so no web call is made and one generic
            // message covers both fields.
            if (string.IsNullOrWhiteSpace(EmailAddress) || string.IsNullOrWhiteSpace(Password))
            {
                LoginValidationMessage = "Invalid email/password";
                return;
            }

            LoginCredentialsInputModel inputModel = new LoginCredentialsInputModel();
            inputModel.SessionID = SiteSettings.SessionID;
            inputModel.Email = EmailAddress;
            inputModel.Password = Password;

            // Only the pre-MFA response decides success; the result of Login itself is not
            // inspected.
            ResponseModel response = await calmedorWebService.LoginPreMFA(inputModel);
            if (response.Status)
            {
                await calmedorWebService.Login(inputModel);
                // Session variables are read after Login using the same SessionID sent with the
                // credentials.
                var sessVarsResult = await calmedorWebService.GetSessVars(SiteSettings.SessionID);
                SiteSettings.IsLoggedIn = true;
                SiteSettings.SiteUserID = sessVarsResult.SiteUserID;
                // Navigation happens before download tracking, so the teams page opens even if the
                // tracker call is slow or fails.
                await Shell.Current.GoToAsync("//MyTeamsPage");

                string appVersion = DeviceInfo.Current.VersionString;
                DevicePlatform devPlatform = DeviceInfo.Current.Platform;
                // Two versions are sent: SiteSettings.AppVersion and the device-reported
                // VersionString.
                AppDownloadTrackerInputModel appDownloadTrackerInputModel = new AppDownloadTrackerInputModel(SiteSettings.SessionID, SiteSettings.AppVersion, devPlatform.ToString(), appVersion);
                await calmedorWebService.CheckAppDownloadTracker(appDownloadTrackerInputModel);
            }
            else
            {
                // Result code 6 routes to registration with the email passed as a query parameter.
                if (response.ResultCode == 6)
                {
                    string route = "registrationpage?UserVerificationPendingEmail=" + EmailAddress;
                    await Shell.Current.GoToAsync(route);
                }
                // The server message is set in every failure case, including after routing to
                // registration.
                LoginValidationMessage = response.Message;
            }
        }

        [RelayCommand]
        public void GenerateNewMFACode()
        {

        }

        [RelayCommand]
        public void ValidateMFA()
        {
            
        }

        [RelayCommand]
        public void ResendMFACode()
        {

        }
    }
}

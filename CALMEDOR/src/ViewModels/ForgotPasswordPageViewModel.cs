/*
 * Drives a forgot-password page: the send command checks that an email was entered, then posts it
 * with the session ID to the web service. A successful reply shows as an alert, and a failed one
 * as an inline message.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class ForgotPasswordPageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// Computed rather than stored; the NotifyPropertyChangedFor attribute on validationMessage
        /// raises its change notice.
        /// </summary>
        public bool ShowValidationMessage => ValidationMessage != string.Empty;
        [ObservableProperty]
        public string emailAddress = string.Empty;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowValidationMessage))]
        public string validationMessage = string.Empty;

        public ForgotPasswordPageViewModel() { }
        public ForgotPasswordPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task Back()
        {
            // ".." goes back one level in the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }

        [RelayCommand]
        private async Task SendForgotPasswordEmail()
        {
            if (!IsValid())
            {
                return;
            }
            LoginCredentialsInputModel input = new LoginCredentialsInputModel();
            input.SessionID = SiteSettings.SessionID;
            input.Email = EmailAddress;
            ResponseModel response = await calmedorWebService.ForgotPassword(input);
            // On a false Status, the service's text becomes ValidationMessage, which also makes
            // ShowValidationMessage true.
            if (response.Status)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Forgot Password", response.Message, "OK");
            }
            else
            {
                ValidationMessage = response.Message;
            }
        }

        private bool IsValid()
        {
            var isValid = true;
            // Clearing first hides any earlier error when the new input passes, such as after a
            // blank or whitespace-only attempt.
            ValidationMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(EmailAddress))
            {
                ValidationMessage = "Email is required.";
                return false;
            }
            return isValid;
        }
    }
}

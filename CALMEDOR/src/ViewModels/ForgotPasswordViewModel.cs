/*
 * Collects an email address and asks the web API to send a password-reset email for it. The send
 * command validates first, and only a non-blank address reaches the API, together with
 * App.sessionID. On success the server's message appears in an alert; on failure it appears inline
 * through ValidationMessage. A non-empty ValidationMessage is what makes ShowValidationMessage
 * true.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class ForgotPasswordViewModel : ViewModelBase
    {
        #region Properties
        private string emailAddress;
        public string EmailAddress
        {
            get { return emailAddress; }
            set
            {
                SetProperty(ref emailAddress, value);
            }
        }
        private string validationMessage = string.Empty;
        public string ValidationMessage
        {
            get { return validationMessage; }
            // Also raises a change for ShowValidationMessage, which is computed from this value.
            set
            {
                SetProperty(ref validationMessage, value);
                OnPropertyChanged(nameof(ShowValidationMessage));
            }
        }
        public bool ShowValidationMessage
        {
            get { return !string.IsNullOrEmpty(ValidationMessage); }
        }
        #endregion

        #region Constructor
        public ForgotPasswordViewModel()
        {
            Title = "Forgot Password";
            PageAppearingCommand = new AsyncCommand(Appearing, allowsMultipleExecutions: false);
            SendForgotPasswordEmailCommand = new AsyncCommand(SendForgotPasswordEmail, allowsMultipleExecutions: false);
            BackCommand = new AsyncCommand(Back, allowsMultipleExecutions: false);
        }
        #endregion

        #region Commands
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand SendForgotPasswordEmailCommand { get; }
        public AsyncCommand BackCommand { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Clears any earlier error each time the page appears, so an old message does not show
        /// again.
        /// </summary>
        private async Task Appearing()
        {
            ValidationMessage = string.Empty;
        }
        private async Task SendForgotPasswordEmail()
        {
            if (!IsValid())
            {
                return;
            }
            var result = await CALMEDORWebAPIService.ForgotPassword(new LoginCredentialsInputModel() { SessionID = App.sessionID, Email = emailAddress });
            // On success the page stays open after the alert; the user leaves it with BackCommand.
            if (result.Status)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Forgot Password", result.Message, "OK");
            }
            else
            {
                ValidationMessage = result.Message;
            }
        }
        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }
        /// <summary>
        /// Checks only for a blank address: "   " fails with "Email is required.", while any other
        /// text passes with no format check. It clears the message first, so an error fixed by the
        /// user disappears on the next attempt.
        /// </summary>
        private bool IsValid()
        {
            var result = true;
            ValidationMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(emailAddress))
            {
                ValidationMessage = "Email is required.";
                return false;
            }
            return result;
        }
        #endregion
    }
}

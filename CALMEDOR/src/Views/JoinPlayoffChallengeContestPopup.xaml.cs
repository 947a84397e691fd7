/*
 * Shows a modal popup that can only be closed from its own controls, and reports the text of
 * lblPopupAction to whoever awaits PopupClosedTask once it disappears. Each appearance creates a
 * new result task.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Mopups.Pages;
using System;
using System.Threading.Tasks;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JoinPlayoffChallengePopup : PopupPage
    {
        /// <summary>
        /// Read this only after the popup has appeared, because OnAppearing replaces the task
        /// source behind it.
        /// </summary>
        public Task<string> PopupClosedTask => _taskCompletionSource.Task;
        private TaskCompletionSource<string> _taskCompletionSource;

        public JoinPlayoffChallengePopup()
        {
            InitializeComponent();

            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            string popupAction = lblPopupAction.Text;

            // This completes the task for the current appearance with whatever action text the
            // popup's controls last set.
            _taskCompletionSource.SetResult(popupAction);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true swallows the hardware back press, so the popup stays open.
            return true;
        }

        private void Num200DollarTeamsImageButton_Clicked(object sender, EventArgs e)
        {
            // Focusing the picker opens its choice list from the image button.
            Num200DollarTeamsPicker.Focus();
        }

        private void Num35DollarTeamsImageButton_Clicked(object sender, EventArgs e)
        {
            Num35DollarTeamsPicker.Focus();
        }
    }
}

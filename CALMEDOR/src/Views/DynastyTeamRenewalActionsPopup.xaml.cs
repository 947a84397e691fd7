/*
 * Shows a renewal-actions popup that background taps and the back button can't close, and gives
 * callers a task that finishes on close with whether the team state changed, as read from a label.
 */
using CALMEDOR.ViewModels;
using Mopups.Pages;
using System;
using System.Threading.Tasks;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyTeamRenewalActionsPopup : PopupPage
    {
        private TaskCompletionSource<bool> _taskCompletionSource;
		public Task<bool> PopupClosedTask
		{
			// Null until OnAppearing runs, so read it only after the popup is shown.
			get { return _taskCompletionSource.Task; }
		}

		public DynastyTeamRenewalActionsPopup(DynastyTeamRenewalActionsPopupViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;

            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Null text gives false; text other than "True" or "False" (any case) throws
            // FormatException.
            bool teamStateChanged = Convert.ToBoolean(lblTeamStateChanged.Text);

            _taskCompletionSource.SetResult(teamStateChanged);
        }

        protected override bool OnBackButtonPressed()
        {
            // To avoid accidental dismissals, always stay open on back button pressed
            return true;
        }
    }
}

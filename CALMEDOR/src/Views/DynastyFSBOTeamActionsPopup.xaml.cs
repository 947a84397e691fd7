/*
 * Shows team actions in a popup and, when it disappears, completes an awaitable task with whether
 * the team state changed.
 */
using System;
using System.Threading.Tasks;
using CALMEDOR.ViewModels;
using Mopups.Pages;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyFSBOTeamActionsPopup : PopupPage
    {
        private TaskCompletionSource<bool> _taskCompletionSource;

        /// <summary>
        /// Valid only after OnAppearing creates the source; it is null before that.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public DynastyFSBOTeamActionsPopup(DynastyFSBOTeamActionsPopupViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
            // With the back button also swallowed, only the popup's own controls can close it.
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
            // Null text gives false; text other than "true" or "false", in any case, throws
            // FormatException.
            bool teamStateChanged = Convert.ToBoolean(lblTeamStateChanged.Text);
            _taskCompletionSource.SetResult(teamStateChanged);
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}

/*
 * Shows a modal popup and returns the text of lblSelectedTeamLTUID to the caller through
 * PopupClosedTask. Each appearance creates a new task, which completes when the popup disappears,
 * so callers should read the task only after it has appeared.
 */
using System.Threading.Tasks;
using Mopups.Pages;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamSelectorPopup : PopupPage
    {
        /// <summary>
        /// Replaced on every appearance, so each showing has its own result.
        /// </summary>
        private TaskCompletionSource<string> _taskCompletionSource;

        public Task<string> PopupClosedTask { get { return _taskCompletionSource.Task; } }

        public TeamSelectorPopup(TeamSelectorPopupViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
            // Together with OnBackButtonPressed, this keeps the popup open until it is closed in
            // code.
            CloseWhenBackgroundIsClicked = false;
        }

        #region OVERRIDES
        protected override void OnAppearing()
        {
            base.OnAppearing();
            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            string label = lblSelectedTeamLTUID.Text;

            // Resumes any caller awaiting PopupClosedTask with the label's current text.
            _taskCompletionSource.SetResult(label);
        }
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        #endregion
    }
}

/*
 * Shows a confirmation popup and reports how it closed: each appearance creates a new completion
 * source, and disappearing completes it with the action label's text.
 */
using System.Threading.Tasks;
using Mopups.Pages;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupConfirmCreateUpdatePopup : PopupPage
    {
        TaskCompletionSource<string> _taskCompletionSource;
        /// <summary>
        /// Read this only after the popup has appeared, because the source is unset until then.
        /// </summary>
        public Task<string> PopupClosedTask => _taskCompletionSource.Task;

        public GlobalBidGroupConfirmCreateUpdatePopup(GlobalBidGroupConfirmCreateUpdatePopupViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;

            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Replaced on every appearance so each showing gets a result that has not yet been
            // set.
            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            var result = lblPopupAction.Text;
            _taskCompletionSource.SetResult(result);
        }

        protected override bool OnBackButtonPressed()
        {
            // Return true instead of false to not have back button close this popup

            return true;
        }
    }
}

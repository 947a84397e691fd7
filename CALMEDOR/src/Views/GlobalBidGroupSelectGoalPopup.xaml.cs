/*
 * Shows a goal-selection popup that neither the back button nor background taps can close, and
 * gives lblGoalSelected's text to whoever awaits PopupClosedTask when it disappears.
 */
using System.Threading.Tasks;
using CALMEDOR.ViewModels;
using Mopups.Pages;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupSelectGoalPopup : PopupPage
    {
        TaskCompletionSource<string> _taskCompletionSource;
        /// <summary>
        /// Read this only after the popup has appeared, because OnAppearing creates the source.
        /// </summary>
        public Task<string> PopupClosedTask
        {
            get
            {
                return _taskCompletionSource.Task;
            }
        }
        public GlobalBidGroupSelectGoalPopup(GlobalBidGroupSelectGoalPopupViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
            CloseWhenBackgroundIsClicked = false;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each appearance gets a fresh source, so reopening the popup yields a new result.
            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            string selection = lblGoalSelected.Text;
            _taskCompletionSource.SetResult(selection);
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press.
            return true;
        }
    }
}

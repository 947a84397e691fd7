/*
 * Popup bound to a view model; it ignores background taps and back presses, and exposes a task
 * that completes with true when the popup disappears.
 */
using CALMEDOR.ViewModels;
using Mopups.Pages;
using System.Threading.Tasks;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TargetedMobilePopup : PopupPage
    {
        private TaskCompletionSource<bool> _taskCompletionSource;

        /// <summary>
        /// The source is null until OnAppearing runs and is replaced on each appearance, so read
        /// this after showing the popup.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public TargetedMobilePopup(TargetedMobilePopupViewModel viewModel)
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

            var isPopupClosed = true;
            _taskCompletionSource.SetResult(isPopupClosed);
        }

        /// <summary>
        /// Returning true marks back presses as handled, so they never close the popup.
        /// </summary>
        protected override bool OnBackButtonPressed() => true;
    }
}

/*
 * Shows a popup that tapping the background or pressing back won't close, and reports its outcome
 * as an awaitable integer. Each appearance creates a new completion source, and disappearing
 * completes it with the number parsed from lblPopupAction, so callers await PopupClosedTask once
 * the popup has appeared.
 */
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyFutureSeasonDepositPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Read this only after OnAppearing has run, since the completion source is null until
        /// then.
        /// </summary>
        public Task<int> PopupClosedTask => _taskCompletionSource.Task;

        private TaskCompletionSource<int> _taskCompletionSource;

        public DynastyFutureSeasonDepositPopup()
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _taskCompletionSource = new TaskCompletionSource<int>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // If the label text is not a valid integer, TryParse leaves result at 0, so the task
            // completes with 0.
            int.TryParse(lblPopupAction.Text, out var result);

            _taskCompletionSource.SetResult(result);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the popup stays open.
            return true;
        }
    }
}

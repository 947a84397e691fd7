/*
 * Shows a popup that stays open on background taps and the back button, and hands callers a task
 * that completes with true once it disappears.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovePlayerPopup : PopupPage
    {
        private TaskCompletionSource<bool> _taskCompletionSource;

        /// <summary>
        /// Read only after the popup has appeared, since the source is created in OnAppearing.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public MovePlayerPopup()
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A fresh source on every appearance gives each showing its own awaitable task.
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            var result = true;
            _taskCompletionSource.SetResult(result);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup stays open.
            return true;
        }
    }
}

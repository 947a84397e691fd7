/*
 * Shows a popup whose caller awaits PopupClosedTask, which completes with lblPopupAction's text
 * when the popup disappears. A new task source is made on each appearance, so the property must be
 * read after OnAppearing; before that the source is null.
 */
using System.Threading.Tasks;
using CALMEDOR.ViewModels;
using Mopups.Pages;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsersAvailableCreditsPopup : PopupPage
    {
        TaskCompletionSource<string> _taskCompletionSource;

        public Task<string> PopupClosedTask { get { return _taskCompletionSource.Task; } }

        public UsersAvailableCreditsPopup(UsersAvailableCreditsPopupViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;

            // Background taps don't close it.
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
            // The closing result is whatever text the label holds at that moment.
            var result = lblPopupAction.Text;
            _taskCompletionSource.SetResult(result);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup stays open.
            return true;
        }
    }
}

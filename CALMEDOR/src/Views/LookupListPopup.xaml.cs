/*
 * Shows a modal list popup whose selected label text becomes the result of an awaitable task when
 * the popup disappears.
 */
using System.Threading.Tasks;
using CALMEDOR.ViewModels;
using Mopups.Pages;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LookupListPopup : PopupPage
    {
        public Task<string> PopupClosedTask => _taskCompletionSource.Task;
        TaskCompletionSource<string> _taskCompletionSource;

        public LookupListPopup(LookupListPopupViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A new source is made on every appearance, so a reopened popup gets a fresh task; it
            // stays null until then.
            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            var result = lblSelectedItem.Text;
            _taskCompletionSource.SetResult(result);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true swallows the back press, so the popup stays open.
            return true;
        }
    }
}

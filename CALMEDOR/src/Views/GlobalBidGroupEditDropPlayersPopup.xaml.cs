/*
 * Lets a caller await the string left in lblPopupAction when this popup closes; each appearance
 * creates a fresh task source that disappearing completes.
 */
using System.Threading.Tasks;
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using CALMEDOR;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupEditDropPlayersPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        TaskCompletionSource<string> _taskCompletionSource;

        public Task<string> PopupClosedTask
        {
            // The source is only set in OnAppearing, so read this after the popup has appeared.
            get { return _taskCompletionSource.Task; }
        }

        public GlobalBidGroupEditDropPlayersPopup()
        {
            InitializeComponent();

            // Together with OnBackButtonPressed, outside taps and back presses cannot dismiss the
            // popup.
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

            var result = lblPopupAction.Text;
            _taskCompletionSource.SetResult(result);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press.
            return true;
        }
    }
}

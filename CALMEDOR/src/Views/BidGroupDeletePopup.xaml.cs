using System.Linq;
using System.Threading.Tasks;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupDeletePopup : PopupPage
    {
        // Modal only
        TaskCompletionSource<string> _taskCompletionSource;
        /// <summary>
        /// Valid only after OnAppearing has run; before that the source is null and reading this
        /// throws. Callers should push the popup first, then await this task for the chosen action.
        /// </summary>
        public Task<string> PopupClosedTask => _taskCompletionSource.Task;

        public BidGroupDeletePopup ()
        {
			InitializeComponent ();

            // https://syncfusion.com/forums/146034/close-popup-disappears-animation-with-shouldclosewhenbackgroundspend
            // Disable close when background is clicked 
            this.CloseWhenBackgroundIsClicked = false;
        }

        // Modal only
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A fresh source per appearance lets the same popup be shown again; SetResult on a
            // completed source would throw.
            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The result is read from the hidden label bound to PopupAction, so the view model
            // must set PopupAction before the popup closes.
            string popupAction = lblPopupAction.Text;
            _taskCompletionSource.SetResult(popupAction);
        }


        // Modal only
        /// <summary>
        /// Override OnBackButtonPressed if you don’t want to close PopupPage when user press hardware back button. 
        /// The popup will simply not close when user uses back button.
        /// https://syncfusion.com/forums/146034/close-popup-disappears-animation-with-shouldclosewhenbackgroundspend
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Prevent popup close
            // When you dont want to dismiss the Popup on hardware back button click, then return true from this method. 
            // If you want to close the popup on pressing back button, return false. 
            return true;
        }
    }
}

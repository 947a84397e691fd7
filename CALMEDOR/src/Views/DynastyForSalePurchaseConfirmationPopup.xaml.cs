/*
 * Lets callers await the outcome of a purchase confirmation. A new task is created each time the
 * popup appears and is completed with the action label's text when it disappears, and the popup
 * cannot be dismissed by the background or the back button.
 */
using CALMEDOR.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyForSalePurchaseConfirmationPopup
    {
        private TaskCompletionSource<string> _taskCompletionSource;

        /// <summary>
        /// Read only after OnAppearing has run, which creates the source.
        /// </summary>
        public Task<string> PopupClosedTask => _taskCompletionSource.Task;
        public DynastyForSalePurchaseConfirmationPopup()
        {
            try
            {

                InitializeComponent();


                this.CloseWhenBackgroundIsClicked = false;

            }
            catch (Exception)
            {
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _taskCompletionSource = new TaskCompletionSource<string>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The result is whatever text lblPopupAction holds at close.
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

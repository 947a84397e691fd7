using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Pages;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompletePurchasePopup : PopupPage
    {
        private TaskCompletionSource<bool> _taskCompletionSource;
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public CompletePurchasePopup()
        {
            InitializeComponent();
            // Disabled so the popup closes only through the close or purchase commands.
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
            // The result is read from the hidden label bound to PaymentSuccessful; unparsable or
            // empty text yields false.
            bool.TryParse(lblPaymentSuccessful.Text, out var response);
            // SetResult throws if the popup disappears twice without appearing again in between.
            _taskCompletionSource.SetResult(response);
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}

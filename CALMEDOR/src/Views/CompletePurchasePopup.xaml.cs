/*
 * Shows a purchase popup that can't be dismissed by back button or background tap, and reports
 * through PopupClosedTask whether the payment label read true when it closed.
 */
using MvvmHelpers.Commands;
using CALMEDOR.ViewModels;
using Mopups.Pages;
using System.Threading.Tasks;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompletePurchasePopup : PopupPage
    {
        private TaskCompletionSource<bool> _taskCompletionSource;
        /// <summary>
        /// Read only after OnAppearing has run, since until then the field is null.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public CompletePurchasePopup(CompletePurchasePopupViewModel viewModel)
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
            // Any text other than a case-insensitive "true" or "false", including null, leaves
            // response false.
            bool.TryParse(lblPaymentSuccessful.Text, out var response);
            _taskCompletionSource.SetResult(response);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup stays open.
            return true;
        }
    }
}

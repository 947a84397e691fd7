using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupEditBidAmountPopup : PopupPage {
        private TaskCompletionSource<int> _taskCompletionSource;

        public Task<int> PopupClosedTask => _taskCompletionSource.Task;

        public GlobalBidGroupEditBidAmountPopup() {
            InitializeComponent();
            // Only the buttons close this popup.
            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            // Recreated each time the popup appears, so PopupClosedTask must be read after it is
            // shown.
            _taskCompletionSource = new TaskCompletionSource<int>();
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            // Parses the "{0:C0}" text the Entry was bound with, so a currency symbol and group
            // separators are accepted; text that is not a number keeps the current bid.
            if (!int.TryParse(entryUpdateBidAmount.Text, System.Globalization.NumberStyles.Currency,
                System.Globalization.CultureInfo.CurrentCulture, out int bidAmount))
                bidAmount = ((ViewModels.GlobalBidGroupEditBidAmountPopupViewModel)BindingContext).PlayerEditing.BidAmount;
            _taskCompletionSource.SetResult(bidAmount);
        }

        protected override bool OnBackButtonPressed() {
            return true;
        }

    }

}

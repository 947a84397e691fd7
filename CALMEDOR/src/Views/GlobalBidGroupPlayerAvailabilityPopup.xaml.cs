using System.Threading.Tasks;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupPlayerAvailabilityPopup : Mopups.Pages.PopupPage
    {
        TaskCompletionSource<bool> _taskCompletionSource;

        /// <summary>
        /// Created in OnAppearing, so read it only after the popup is shown.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public GlobalBidGroupPlayerAvailabilityPopup(GlobalBidGroupPlayerAvailabilityPopupViewModel viewModel)
        {
            // Loads the compiled XAML; every binding resolves against the view model.
            InitializeComponent();
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _taskCompletionSource.SetResult(true);
        }
    }
}

using CALMEDOR.ViewModels;
using Mopups.Pages;
using System.Threading.Tasks;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExportLineupPopup : PopupPage
    {
        TaskCompletionSource<bool> _taskCompletionSource;
        /// <summary>
        /// Read this only after the popup has appeared; before that the source is null and this
        /// throws.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;
        private ExportLineupPopupViewModel viewModel;

        public ExportLineupPopup(ExportLineupPopupViewModel viewModel)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
            this.viewModel = viewModel;
            // Set after InitializeComponent; the behaviors and buttons then bind to this instance.
            this.BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each appearance gets a fresh source, so a second disappearance without an appearance
            // in between makes SetResult throw.
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // You can return something here to the awaiter
            var result = true;
            // Sets the result which will be returned to the caller awaiting PopupClosedTask
            _taskCompletionSource.SetResult(result);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true means that you dont want to close the popup page.
            return true;
        }
    }
}

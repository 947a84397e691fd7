/*
 * Shows a lineup-import popup and reports its outcome as a Task<bool>, created on appearing and
 * completed on disappearing from the label's text.
 */
using CALMEDOR.ViewModels;
using Mopups.Pages;
using System;
using System.Threading.Tasks;

namespace CALMEDOR.Pages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImportLineupPopup : PopupPage {
        private TaskCompletionSource<bool> _taskCompletionSource;
        /// <summary>
        /// Read only after the popup has appeared, since the source is null until OnAppearing.
        /// </summary>
        public Task<bool> PopupClosedTask => _taskCompletionSource.Task;

        public ImportLineupPopup(ImportLineupPopupViewModel viewModel) {
            InitializeComponent();
            BindingContext = viewModel;

            CloseWhenBackgroundIsClicked = false;
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            // Accepts "true"/"false" in any case; null gives false, other text throws
            // FormatException.
            bool result = Convert.ToBoolean(lblLineupImported.Text);
            _taskCompletionSource.SetResult(result);
        }

        protected override bool OnBackButtonPressed() {
            // Marks the back press handled, so the popup stays open.
            return true;
        }
    }
}

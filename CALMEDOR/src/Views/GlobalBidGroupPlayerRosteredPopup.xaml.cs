/*
 * Shows a modal popup that tapping outside or pressing back cannot dismiss, and exposes a task
 * that completes with true once the popup disappears.
 */
using System;
using System.Threading.Tasks;
using Mopups.Pages;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupPlayerRosteredPopup : PopupPage
    {
        TaskCompletionSource<bool> _taskCompletionSource;

        /// <summary>
        /// The source is created when the popup appears, so read this only after that; each showing
        /// gets a fresh task.
        /// </summary>
        public Task<bool> PopupClosedTask { get { return _taskCompletionSource.Task; } }
        public GlobalBidGroupPlayerRosteredPopup(GlobalBidGroupPlayerRosteredPopupViewModel viewModel)
        {
            try
            {
                InitializeComponent();
                BindingContext = viewModel;
                this.CloseWhenBackgroundIsClicked = false;

            }
            catch (Exception x)
            {
                //Error while initializing this page
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Completes the task that callers of PopupClosedTask are awaiting.
            _taskCompletionSource.SetResult(true);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup stays open.
            return true;
        }
    }
}

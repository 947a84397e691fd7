/*
 * Shows a deposit-limit exception form in a web view as a modal popup, and exposes a task that
 * completes when the popup disappears. When the web view's Source changes, each form element in
 * the view model's validation result has its prepopulated value written into the page by script.
 * On submit, each element's value is read back from the page by DOM id before SubmitExceptionForm
 * runs. OnAppearing must run before OnDisappearing, because it creates the completion source.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Pages;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DepositLimitPopup : PopupPage
    {
        /// <summary>
        /// Awaitable by callers to learn when the popup closed; it is only available once
        /// OnAppearing has run.
        /// </summary>
        public Task<bool> PopupClosedTask { get => _taskCompletionSource.Task; }
        private TaskCompletionSource<bool> _taskCompletionSource;
        private DepositLimitPopupViewModel depositLimitPopupVM;

        public DepositLimitPopup()
        {
            try
            {
                InitializeComponent();
                CloseWhenBackgroundIsClicked = false;
                depositLimitPopupVM = new DepositLimitPopupViewModel();
                BindingContext = depositLimitPopupVM;
            }
            catch (Exception ex)
            {

            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A fresh source on each appearance gives every showing its own task.
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Completes PopupClosedTask with true; no path yields false.
            _taskCompletionSource.SetResult(true);
        }

        protected override bool OnBackButtonPressed()
        {
            // Swallows the hardware back press, so with background taps disabled only code can
            // close the popup.
            return true;
        }

        async void SubmitExceptionFormClicked(object sender, EventArgs args)
        {
            var viewModel = (DepositLimitPopupViewModel)BindingContext;
            foreach (StateDepositLimitFormElement formElement in viewModel.ValidateDepositObject.ValidationResult.ExceptionFormElements)
            {
                // Elements are read one at a time, in list order, each result stored on its
                // element.
                string response = await wvBrowser.EvaluateJavaScriptAsync("document.getElementById('" + EscapeForJavaScript(formElement.ElementDOMID) + "').value;");
                formElement.Response = response;
            }
            await viewModel.SubmitExceptionForm();
        }

        private async void PrepoulateExceptionFormFields()
        {
            if (wvBrowser.Source == null)
                return;

            try
            {
                if (((HtmlWebViewSource)wvBrowser.Source).Html == null)
                    return;

                var viewModel = (DepositLimitPopupViewModel)BindingContext;
                // Every element's value is written three times over.
                for (int pass = 0; pass < 3; pass++)
                {
                    foreach (StateDepositLimitFormElement formElement in viewModel.ValidateDepositObject.ValidationResult.ExceptionFormElements)
                    {
                        await wvBrowser.EvaluateJavaScriptAsync("document.getElementById('" + EscapeForJavaScript(formElement.ElementDOMID) + "').setAttribute('value', '" + EscapeForJavaScript(formElement.PrepopulatedValue) + "');");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void wvBrowser_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property name is matched case-insensitively.
            if (e.PropertyName.ToLower() == "source")
            {
                PrepoulateExceptionFormFields();
            }
        }

        private static string EscapeForJavaScript(string value)
        {
            if (value == null)
                return string.Empty;

            // Backslashes are escaped first so those added by later replacements are not doubled;
            // e.g. it's becomes it\'s.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}

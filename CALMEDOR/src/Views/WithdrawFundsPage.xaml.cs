/*
 * A page that receives its view model through the constructor, makes it the binding source, and
 * leaves its three input event handlers empty.
 */
using System;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithdrawFundsPage : ContentPage
    {
        public WithdrawFundsPage(WithdrawFundsPageViewModel withdrawFundsPageViewModel)
        {
            InitializeComponent();
            // The view model passed in becomes the source for any bindings the page's markup
            // declares.
            BindingContext = withdrawFundsPageViewModel;
        }

        #region IME change
        // Called after "return" pressed
        void OnCompleted(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty, so focus events change nothing here.
        /// </summary>
        void OnFocused(object sender, EventArgs e)
        {

        }

        void OnUnselected(object sender, EventArgs e)
        {

        }
        #endregion

    }
}

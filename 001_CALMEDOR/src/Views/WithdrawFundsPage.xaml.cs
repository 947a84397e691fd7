using System;
using CALMEDOR.Views;
using CALMEDOR.ViewModels;
using Plugin.GoogleAnalytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithdrawFundsPage : ContentPage
    {
        public WithdrawFundsPage()
        {
            // The XAML creates the view model as the BindingContext, so no setup is needed here.
            InitializeComponent();
        }

        #region IME change
        // Called after "return" pressed
        void OnCompleted(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Raised when an account, routing or address field gains focus.
        /// </summary>
        void OnFocused(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles taps on the page's outer layout, outside the entry fields.
        /// </summary>
        void OnUnselected(object sender, EventArgs e)
        {

        }
        #endregion

    }
}

/*
 * Drives a Xamarin.Forms page for entering a card deposit: image buttons open their matching
 * pickers, connectivity changes are listened to only while the page is on screen, and periods are
 * stripped from the deposit amount as it is typed.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddFundsPage : ContentPage
    {
        public AddFundsPage()
        {
            // Any exception from building the XAML layout is caught and discarded, so the
            // constructor itself does not throw.
            try
            {
                InitializeComponent();                
            }
            catch (Exception)
            {

            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            var accessType = Connectivity.NetworkAccess; // to initialize subscription to Connectivity change in Android
            // Each subscription here is paired with the removal in OnDisappearing, so reappearing
            // never stacks duplicate handlers.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            NetworkAccess accessType = e.NetworkAccess;
        }

        void CreditExpiryMonthImageButton_Clicked(object sender, System.EventArgs e)
        {
            // Focusing the picker opens its selection list, letting the image button act as the
            // picker's opener.
            CreditCardExpiryMonthPicker.Focus();
        }
        void CreditExpiryYearImageButton_Clicked(object sender, System.EventArgs e)
        {
            CreditCardExpiryYearPicker.Focus();
        }
        void CreditCardStateImageButton_Clicked(object sender, System.EventArgs e)
        {
            CreditCardStatePicker.Focus();
        }
        void CreditCardCountryImageButton_Clicked(object sender, System.EventArgs e)
        {
            CreditCardCountryPicker.Focus();
        }
        void DepositAmountOnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
                return;
            // Typing "12.50" becomes "1250"; setting Text raises this handler again, but the new
            // text has no period, so it stops.
            if (e.NewTextValue.IndexOf('.') > -1)
            {
                string tempText = e.NewTextValue.Replace(".", string.Empty);
                ((Entry)sender).Text = tempText;
            }
        }
    }
}

/*
 * Xamarin.Forms page that loads its XAML layout and listens for Xamarin.Essentials connectivity
 * changes only while it is on screen, subscribing when it appears and unsubscribing when it
 * disappears.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContestLobbyEntryPage : ContentPage
    {
        public ContestLobbyEntryPage()
        {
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

            // Paired with the removal in OnDisappearing, so the static event stops holding this
            // page once it leaves the screen and each appearance adds one subscription.
            Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
        }
    }
}

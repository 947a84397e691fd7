/*
 * Builds a Xamarin.Forms content page whose layout is loaded from its XAML, compiled ahead of
 * time.
 */
using System;
using CALMEDOR.Models;
using CALMEDOR.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        public TradesLandingPage()
        {
            // Any exception from loading the XAML is caught and discarded, so the page is still
            // created, possibly without its controls.
            try
            {
                InitializeComponent();

            }
            catch (Exception)
            {

            }
        }
    }
}

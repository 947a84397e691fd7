/*
 * Builds the trades landing page, whose XAML is compiled at build time and whose constructor only
 * loads the layout that markup declares.
 */
using CALMEDOR.ViewModels;
using MvvmHelpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Services;
using SharedModels = CALMEDOR.Shared.Models;
using SharedServices = CALMEDOR.Shared.Services;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        public TradesLandingPage()
        {
            // Creates the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

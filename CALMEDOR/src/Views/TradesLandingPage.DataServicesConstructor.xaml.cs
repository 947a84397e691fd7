/*
 * Supplies a parameterless constructor for a compiled-XAML Xamarin.Forms page that only loads its
 * markup-defined content.
 */
using CALMEDOR.Core.Services.DataServices;
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        public TradesLandingPage()
        {
            // Builds the controls declared in the page's XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a content page whose XAML is compiled at build time; it adds no behaviour.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Playoffs6T3WPage : ContentPage
    {
        public Playoffs6T3WPage()
        {
            // Builds the page's controls from its XAML; without this call the page would show
            // nothing.
            InitializeComponent();
        }
    }
}

/*
 * A Xamarin.Forms page whose layout and controls are all defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Model;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminMenuPage : ContentPage
    {
        public AdminMenuPage()
        {
            // Creates the XAML-declared controls, so page code must not use them before this call.
            InitializeComponent();
        }
    }
}

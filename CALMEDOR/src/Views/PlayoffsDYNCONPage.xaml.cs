/*
 * Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffsDYNCONPage : ContentPage
    {
        public PlayoffsDYNCONPage()
        {
            // Builds the XAML layout, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}

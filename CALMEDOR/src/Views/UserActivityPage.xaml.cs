/*
 * Declares a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserActivityPage : ContentPage
    {
        public UserActivityPage()
        {
            // Builds the XAML-declared controls, so named elements are unset until this runs.
            InitializeComponent();
        }
    }
}

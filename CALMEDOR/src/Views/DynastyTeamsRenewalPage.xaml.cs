/*
 * A Xamarin.Forms page whose content comes entirely from its compiled XAML markup.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyTeamsRenewalPage : ContentPage
    {
        public DynastyTeamsRenewalPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

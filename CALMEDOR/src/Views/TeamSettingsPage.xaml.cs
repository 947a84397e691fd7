/*
 * Code-behind for a Xamarin.Forms page whose content is defined in its compiled XAML.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamSettingsPage : ContentPage
    {
        public TeamSettingsPage()
        {
            // Loads the controls declared in the XAML, so named elements are null until this runs.
            InitializeComponent();
        }
    }
}

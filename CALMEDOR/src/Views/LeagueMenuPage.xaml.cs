/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueMenuPage : ContentPage
    {
        public LeagueMenuPage()
        {
            // Builds the XAML content; named elements are usable only after this.
            InitializeComponent();
        }
    }
}

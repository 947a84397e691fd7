/*
 * Code-behind for a Xamarin.Forms page whose content is declared in XAML and compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationOtherTeamAssetsPage : ContentPage
    {
        public TradeCreationOtherTeamAssetsPage()
        {
            // Builds the XAML-declared controls; the page stays empty without this call.
            InitializeComponent();
        }
    }
}

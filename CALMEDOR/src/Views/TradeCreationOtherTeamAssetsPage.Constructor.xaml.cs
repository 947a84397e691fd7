/*
 * Loads the page's compiled XAML layout, then gives the page a new view model that its XAML
 * bindings read from.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Services;
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationOtherTeamAssetsPage : ContentPage
    {
        public TradeCreationOtherTeamAssetsPage()
        {
            InitializeComponent();
            // Each page instance gets its own view model, so no state is shared between pages.
            this.BindingContext = new TradeCreationOtherTeamAssetsViewModel();
        }
    }
}

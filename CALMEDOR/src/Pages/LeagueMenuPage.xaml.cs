/*
 * Builds the page from its XAML, then binds it to the view model passed into the constructor.
 */
#nullable disable

using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class LeagueMenuPage : ContentPage
    {
        public LeagueMenuPage(LeagueMenuPageViewModel leagueMenuPageViewModel)
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against this view model.
            BindingContext = leagueMenuPageViewModel;
        }
    }
}

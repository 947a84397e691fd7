/*
 * A Xamarin.Forms page whose constructor only builds the layout declared in its paired XAML.
 */
using Xamarin.Forms;
using CALMEDOR.ViewModels;
using Xamarin.Essentials;

namespace CALMEDOR.Views
{
    public partial class LeagueAdminPage : ContentPage
    {
        public LeagueAdminPage()
        {
            InitializeComponent();
        }
    }
}

/*
 * Defines a Xamarin.Forms content page whose layout is declared in XAML and compiled at build
 * time, with no logic beyond building that layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Frontend;
using CALMEDOR.Frontend.Controls;
using CALMEDOR.Shared.EventArgs;
using CALMEDOR.Shared.Responses;
using CALMEDOR.Frontend.Extensions;
using CALMEDOR.Shared.LeagueService;
using CALMEDOR.Shared.Models;
using ValueConverters;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetLineupPage : ContentPage
    {
        public SetLineupPage()
        {
            // Builds the controls declared in the page's XAML, so named elements stay null until
            // this call has run.
            InitializeComponent();
        }
    }
}

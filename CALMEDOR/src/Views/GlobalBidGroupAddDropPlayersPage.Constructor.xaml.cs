/*
 * Constructs the page, building its compiled XAML before calling Load.
 */
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
    {
        public GlobalBidGroupAddDropPlayersPage()
        {
            InitializeComponent();
            // Comes after InitializeComponent because XAML-named fields stay null until that call
            // assigns them.
            Load();
        }
    }
}

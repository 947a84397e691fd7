/*
 * Creates a Xamarin.Forms page whose layout is defined in XAML and compiled at build time.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsDropPlayerPage : ContentPage
    {
        public BidGroupsDropPlayerPage()
        {
            // Builds the XAML layout; named elements stay unset until this call returns.
            InitializeComponent();
        }

    }
}

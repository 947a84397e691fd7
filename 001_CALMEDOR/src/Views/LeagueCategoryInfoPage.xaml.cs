using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueCategoryInfoPage : ContentPage
    {
        public LeagueCategoryInfoPage()
        {
            // Builds the XAML page, including the view model it binds to.
            InitializeComponent();
        }
    }
}

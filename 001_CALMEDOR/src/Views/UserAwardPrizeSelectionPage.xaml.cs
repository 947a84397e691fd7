using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserAwardPrizeSelectionPage : ContentPage
    {
        public UserAwardPrizeSelectionPage()
        {
            // Builds the XAML tree, which also creates the view model set as BindingContext.
            InitializeComponent();
        }
    }
}

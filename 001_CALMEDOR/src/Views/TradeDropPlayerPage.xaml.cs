using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeDropPlayerPage : ContentPage
    {
        public TradeDropPlayerPage()
        {
            // Builds the XAML, which creates its own view model and hooks Appearing.
            InitializeComponent();
        }
    }
}

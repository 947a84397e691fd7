using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeDropPlayerPage : ContentPage
    {
        public TradeDropPlayerPage(TradeDropPlayerPageViewModel viewModel)
        {
            // Builds the XAML, which hooks Appearing to the view model's command.
            InitializeComponent();
            BindingContext = viewModel;
        }
    }
}

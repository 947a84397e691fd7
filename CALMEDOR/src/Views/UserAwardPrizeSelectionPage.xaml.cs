/*
 * Page that loads its compiled XAML layout and binds it to the view model passed to its
 * constructor.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserAwardPrizeSelectionPage : ContentPage
    {
        public UserAwardPrizeSelectionPage(UserAwardPrizeSelectionPageViewModel viewModel)
        {
            InitializeComponent();
            // XAML bindings on this page and its child elements resolve against this view model.
            BindingContext = viewModel;
        }
    }
}

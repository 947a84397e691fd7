/*
 * Page whose XAML bindings resolve against a view model passed into its constructor.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAABBalancesPage : ContentPage
    {
        public FAABBalancesPage(FAABBalancesViewModel faabBalancesViewModel)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, once the bound controls exist.
            BindingContext = faabBalancesViewModel;
        }
    }
}

using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    public partial class TradeCreationMyAssetsPage : ContentPage
    {
        /// <summary>
        /// The view model comes from the services; the offer it works on comes with the route.
        /// </summary>
        public TradeCreationMyAssetsPage(TradeCreationMyAssetsPageViewModel viewModel)
        {
            InitializeComponent();
            // Assigned after InitializeComponent so the bindings resolve against this view model.
            BindingContext = viewModel;
        }
	}
}

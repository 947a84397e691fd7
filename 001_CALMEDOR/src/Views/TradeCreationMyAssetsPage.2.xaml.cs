using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationMyAssetsPage : ContentPage
    {
        /// <summary>
        /// Each page instance builds its own view model, so navigating here again starts a fresh
        /// trade selection rather than reusing an earlier one.
        /// </summary>
        public TradeCreationMyAssetsPage()
        {
            InitializeComponent();
            // Assigned after InitializeComponent so XAML bindings resolve against this view model;
            // CurrentPage hands it this page for navigation and loading display.
            BindingContext = new TradeCreationMyAssetsViewModel
            {
                Id = Shared.Constants.mTradeCreationMyAssetsPageId,
                IsSelfLoading = true,
                CurrentPage = this,
                ActivityLoadMessage = Shared.Constants.mFindingLeagues,
                loadSpinnerIcon = Shared.Constants.mHourglassIcon,
                scrollAreaMinHeight = Shared.Constants.mTradesScrollMinHeight(),
                scrollAreaMaxHeight = Shared.Constants.mTradesScrollMaxHeight()
            };
        }
	}
}

/// <summary>
/// Class <c>TradeCreationMyAssetsPage</c> handles the My Assets tab of the CreateTradePage.
/// </summary>
using CALMEDOR.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationMyAssetsPage : ContentPage
    {
        #region Private Methods
        /// <summary>
        /// <c>OnAppearing</c> prepares the ui before viewing.
        /// </summary>
        protected override void OnAppearing()
        {
            // The base call runs first so Xamarin.Forms finishes its own appearing work; the page
            // view is then logged on every appearance, including returns to this tab, not once per
            // page instance.
            base.OnAppearing();
            Analytics.TrackPage();
        }
        #endregion Private Methods

        #region Public Constructors
        /// <summary>
        /// Creates a new <c>TradeCreationMyAssetsPage</c> object.
        /// </summary>
        public TradeCreationMyAssetsPage()
        {
            // Loads the compiled XAML layout and its named elements; nothing else in the page may
            // touch them before this call.
            InitializeComponent();
        }
        #endregion Public Constructors
    }
}

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Behaviors;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAABBalancesPage : ContentPage
    {
        /// <summary>
        /// Loading happens on Appearing through the XAML behavior, so the constructor only builds
        /// the view.
        /// </summary>
        public FAABBalancesPage()
        {
            // The view model is created in XAML, so the binding context exists after this call.
            InitializeComponent();
        }
    }
}

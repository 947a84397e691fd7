/*
 * Code-behind for a page whose constructor loads its XAML layout, which is compiled at build time
 * rather than parsed at run time.
 */
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsLandingPage
    {
        public BidGroupsLandingPage() => InitializeComponent();
    }
}

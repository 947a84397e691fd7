/*
 * Creates the page and builds its controls from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyTeamsRenewalPage : ContentPage
    {
        public DynastyTeamsRenewalPage()
        {
            // Fields named in the XAML stay null until this call assigns them.
            InitializeComponent();
        }
    }
}

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SiteOutagePage : ContentPage
    {
        /// <summary>
        /// Binding context and appearing/disappearing commands are all wired in XAML.
        /// </summary>
        public SiteOutagePage()
        {
            // Creates the view model, so bindings resolve only after this call.
            InitializeComponent();
        }
    }
}

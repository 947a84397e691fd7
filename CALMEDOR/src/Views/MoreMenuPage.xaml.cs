/*
 * Code-behind for a compiled XAML page; the constructor only loads its markup-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreMenuPage : ContentPage
    {
        public MoreMenuPage()
        {
            // Builds the XAML element tree, so it must run before named elements are used.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftEntryPage : ContentPage
    {
        public DraftEntryPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

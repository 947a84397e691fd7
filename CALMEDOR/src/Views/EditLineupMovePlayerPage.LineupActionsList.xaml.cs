/*
 * Builds the page's compiled XAML layout and binds it to its own view model.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupMovePlayerPage : ContentPage
    {
        public EditLineupMovePlayerPage()
        {
            InitializeComponent();
            // Each page construction creates a fresh view model, so pages never share it.
            BindingContext = new EditLineupMovePlayerViewModel();
        }
    }
}

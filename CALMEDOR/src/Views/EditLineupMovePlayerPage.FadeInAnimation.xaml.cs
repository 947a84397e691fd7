/*
 * Fades the page's grid in each time the page appears; the constructor sets a new view model as
 * binding context before loading the XAML.
 */
using CALMEDOR.ViewModels;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupMovePlayerPage : ContentPage
    {
        public EditLineupMovePlayerPage()
        {
            BindingContext = new EditLineMovePlayerViewModel();
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Resetting opacity on every appearance makes the 300 ms fade replay when returning to
            // the page, not only on first display.
            EditLineupMovePlayerPageGrid.Opacity = 0;

            await AnimatePageItems();
        }

        private async Task AnimatePageItems()
        {
            await EditLineupMovePlayerPageGrid.FadeTo(1, 300);
        }
    }
}

/*
 * Builds the page from its compiled XAML and gives each page instance its own new view model as
 * binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffsVP6T3WPage : ContentPage
    {
        PlayoffsVP6T3WViewModel _viewModel;

        public PlayoffsVP6T3WPage()
        {
            InitializeComponent();

            // The view model is also kept in a field so page code can reach the object its
            // bindings read.
            BindingContext = _viewModel = new PlayoffsVP6T3WViewModel();
        }
    }
}

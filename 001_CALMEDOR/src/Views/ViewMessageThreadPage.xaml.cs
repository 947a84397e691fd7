using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using MvvmHelpers.Commands;
using Xamarin.CommunityToolkit.Behaviors;
namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewMessageThreadPage : ContentPage
    {

        /// <summary>
        /// Binding context, the view model, is set in XAML, so this constructor only loads the
        /// markup.
        /// </summary>
        public ViewMessageThreadPage()
        {
            // The Appearing event is forwarded to PageAppearingCommand through a behavior declared
            // in XAML.
            InitializeComponent();
        }
    }
}

using CALMEDOR.ViewModels;
namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewMessageThreadPage : ContentPage
    {

        /// <summary>
        /// The view model comes in through the constructor.
        /// </summary>
        public ViewMessageThreadPage(ViewMessageThreadPageViewModel viewMessageThreadPageViewModel)
        {
            // The Appearing event is forwarded to AppearingCommand through a behavior declared
            // in XAML.
            InitializeComponent();
            BindingContext = viewMessageThreadPageViewModel;
        }
    }
}

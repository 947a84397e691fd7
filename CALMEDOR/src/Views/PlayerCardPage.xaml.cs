/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
namespace CALMEDOR.Views
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class PlayerCardPage : global::Xamarin.Forms.ContentPage
    {
        public PlayerCardPage()
        {
            // Builds the XAML-declared controls, so it must run before any of them are used.
            InitializeComponent();
        }
    }
}

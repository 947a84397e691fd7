using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SiteOutagePage : ContentPage
    {
        /// <summary>
        /// View model comes in through the constructor; the appearing/disappearing commands are wired in XAML.
        /// </summary>
        public SiteOutagePage(SiteOutageViewModel siteOutageViewModel)
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against it.
            BindingContext = siteOutageViewModel;
        }
    }
}

using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandingsPage : ContentPage
    {
        /// <summary>
        /// The view model comes from the services, and the Appearing behavior reloads data on each
        /// visit.
        /// </summary>
        public StandingsPage(StandingsPageViewModel standingsPageViewModel)
        {
            // This must run first, because it builds the bindings.
            InitializeComponent ();
            BindingContext = standingsPageViewModel;
        }
    }
}

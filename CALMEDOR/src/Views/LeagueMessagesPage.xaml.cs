using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueMessagesPage : ContentPage
    {

        /// <summary>
        /// Layout is defined in XAML; the view model comes in through the constructor.
        /// </summary>
        public LeagueMessagesPage(LeagueMessagesPageViewModel leagueMessagesPageViewModel)
        {
            // Must run first, or the named XAML elements stay null.
            InitializeComponent();
            BindingContext = leagueMessagesPageViewModel;
        }
    }
}

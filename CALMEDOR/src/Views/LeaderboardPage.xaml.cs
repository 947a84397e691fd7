using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeaderboardPage : ContentPage
    {
        private ContentPage CALMEDORLeaderboardPage;

        /// <summary>
        /// The leaderboard page; its layout is built in code by InitializeComponent.
        /// </summary>
        public LeaderboardPage(LeaderboardPageViewModel leaderboardPageViewModel)
        {
            // Must run first, since the named elements are null until it does.
            InitializeComponent();
            BindingContext = leaderboardPageViewModel;
        }
    }
}

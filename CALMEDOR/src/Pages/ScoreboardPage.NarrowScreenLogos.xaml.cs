/*
 * Binds the scoreboard page to its view model and, on the first Loaded event, shows the selected
 * matchup's home and away team logos; when the page is 540 units wide or narrower, it also hides
 * the left broadcast logo and sets 20-unit top and bottom margins on both logo areas.
 */
using CALMEDOR.ViewModels;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;


namespace CALMEDOR.Pages
{
    public partial class ScoreboardPage : ContentPage
    {
        private readonly ScoreboardPageViewModel viewModel;

        // constructor

        public ScoreboardPage(
            ScoreboardPageViewModel viewModel
        ) {        

            InitializeComponent();
            this.viewModel = viewModel;
            BindingContext = this.viewModel;

            // The width check runs on Loaded rather than here, since the page has no measured
            // width while it is being constructed.
            Loaded += ManageControls;

        } // end ctor()

        // lifecycle methods

        private void ManageControls(
            object? sender,
            EventArgs args
        ) {

            // xs/sm phone screens -- remove empire logo
            double width = Width;
            // A width of 0 or less falls to the else branch, so logos still show without the
            // narrow layout; e.g. 400 takes this branch, 541 does not.
            if ((width > 0) && width <= 540) {

                LeftSideBroadcastLogo.IsVisible = false;

                HomeTeamLogo.ImageUrl = viewModel.SelectedMatchup.HomeTeamLogoImageUrl;
                HomeTeamLogo.IsVisible = true;
                AwayTeamLogo.ImageUrl = viewModel.SelectedMatchup.AwayTeamLogoImageUrl;
                AwayTeamLogo.IsVisible = true;

                LeftSideLogoMargin.Margin = new Thickness(0,20,0,20);
                RightSideLogoMargin.Margin = new Thickness(0,20,0,20);

            }
            // show home/away icons during matchup refreshes even if strtsched path isn't taken
            else {

                HomeTeamLogo.ImageUrl = viewModel.SelectedMatchup.HomeTeamLogoImageUrl;
                HomeTeamLogo.IsVisible = true;
                AwayTeamLogo.ImageUrl = viewModel.SelectedMatchup.AwayTeamLogoImageUrl;
                AwayTeamLogo.IsVisible = true;

            }
            

            // Unsubscribing means this layout choice is made once per page instance, not on every
            // later load.
            Loaded -= ManageControls;

        } // end ManageControls

    } // end class
    
} // end namespace

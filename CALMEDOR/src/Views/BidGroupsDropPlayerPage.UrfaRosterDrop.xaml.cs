using System;
using System.Linq;
using System.Threading.Tasks;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Views;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    /// <summary>
    /// Bottom-sheet page for dropping a player from a roster (BidGroups URFA mode).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsDropPlayerPage : ContentPage
    {
        /// <summary>
        /// Initialize the BidGroupsDropPlayerPage.
        /// </summary>
        public BidGroupsDropPlayerPage()
        {
            // The template must be in Resources before InitializeComponent, because the XAML looks
            // it up by key while it loads; set afterward, the lookup would not find it.
            this.Resources["RosteredPlayerTemplate"] = CreateRosteredPlayerTemplate();
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        #region Properties
        /// <summary>
        /// Event fired when the page is dismissed.
        /// </summary>
        public event EventHandler<EventArgs> PageDismissed;

        /// <summary>
        /// Data context for the BidGroupsDropPlayerViewModel.
        /// </summary>
        private BidGroupsDropPlayerViewModel ViewModel => this.BindingContext as BidGroupsDropPlayerViewModel;
        #endregion

        /// <summary>
        /// Build the item template showing a rostered player.
        /// </summary>
        /// <returns></returns>
        private static DataTemplate CreateRosteredPlayerTemplate()
        {
            return new DataTemplate(() =>
            {
                var headshotImage = new Image { HeightRequest = 40, WidthRequest = 40 };
                headshotImage.SetBinding(Image.SourceProperty, nameof(FAABRosteredPlayer.HeadshotImageUrl));

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, nameof(FAABRosteredPlayer.FullName));

                var nameTap = new TapGestureRecognizer();
                // The command comes from the page's view model, and binding the parameter to "."
                // passes the whole row item, not a single property, so the card opens for the
                // player that was tapped.
                nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(BidGroupsDropPlayerPage))));
                nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(nameTap);

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(FAABRosteredPlayer.Position));
                // Style is bound per row so the position label takes the style that matches the
                // player's position.
                positionLabel.SetBinding(VisualElement.StyleProperty, nameof(FAABRosteredPlayer.PositionColorStyle));

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, nameof(FAABRosteredPlayer.NFLTeam));

                var injuryLabel = new Label();
                injuryLabel.SetBinding(Label.TextProperty, nameof(FAABRosteredPlayer.InjuryStatus));

                var opponentLabel = new Label();
                opponentLabel.SetBinding(Label.TextProperty, nameof(FAABRosteredPlayer.NextGameOpponent));

                var averagePointsLabel = new Label();
                averagePointsLabel.SetBinding(Label.TextProperty, nameof(FAABRosteredPlayer.AvgFantasyPoints));

                var ownedPercentageLabel = new Label();
                ownedPercentageLabel.SetBinding(Label.TextProperty, nameof(FAABRosteredPlayer.OwnedPercentage));

                var projectedPointsLabel = new Label();
                projectedPointsLabel.SetBinding(Label.TextProperty, nameof(FAABRosteredPlayer.ProjectedFantasyPoints));

                var dropButton = new Button { Text = "Drop" };
                dropButton.SetBinding(VisualElement.IsVisibleProperty, nameof(FAABRosteredPlayer.ShowDropButton));
                // The Drop button also hands over the whole row item to the page view model's
                // DropPlayerCommand; it shows only while ShowDropButton is true.
                dropButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DropPlayerCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(BidGroupsDropPlayerPage))));
                dropButton.SetBinding(Button.CommandParameterProperty, ".");

                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        headshotImage,
                        new StackLayout
                        {
                            Children =
                            {
                                nameLabel,
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { positionLabel, teamLabel, injuryLabel, opponentLabel }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { averagePointsLabel, ownedPercentageLabel, projectedPointsLabel }
                                }
                            }
                        },
                        dropButton
                    }
                };
            });
        }

        /// <summary>
        /// Handle the drop confirm button press - determines whether chosen player has multiple rosters.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OnDropConfirmButtonPressed(object sender, EventArgs e)
        {
            // With no player selected the press does nothing, and the roster lookup is not called.
            if (this.ViewModel.SelectedPlayer == null)
            {
                return;
            }

            // An empty or null result stops the drop with the sheet still open, so the user stays
            // on this page and nothing is dropped or cleared.
            string userTeamsRosters = await this.ViewModel.GetAllUserTeamsRosters();

            if (string.IsNullOrEmpty(userTeamsRosters))
            {
                return;
            }

            // The popup is dismissed and PageDismissed raised before the drop runs, so listeners
            // react even when the drop later fails and hides the button.
            await Navigation.PopPopupAsync();
            PageDismissed?.Invoke(this, new EventArgs());

            // The roster id comes from SelectedPlayerData rather than the view model, so it must
            // be set before this page is shown.
            await this.HandleURFARosterDrop(this.ViewModel.SelectedPlayer, this.ViewModel.IsBetterThanLeague, SelectedPlayerData.SelectedRosterId, userTeamsRosters);
        }

        /// <summary>
        /// Handle dropping a player from a roster (BidGroups - has override logic)
        /// </summary>
        /// <param name="selectedPlayerRosterPlayer"></param>
        /// <param name="betterThanLeague"></param>
        /// <param name="selectedRosterID"></param>
        /// <param name="userRosters"></param>
        /// <returns></returns>
        public async Task HandleURFARosterDrop(FAABRosteredPlayer selectedPlayerRosterPlayer, bool betterThanLeague, int selectedRosterID, string userRosters)
        {
            // The player id, name and position are passed in with the roster context; the call
            // returns whether the drop and away-bid check passed, plus a message that this method
            // does not show.
            var (dropPlayerOKAwayFlag, errorMessage) = await this.ViewModel.DropAndCheckPlayerAwayBid(
                selectedPlayerRosterPlayer.PlayerId, 
                selectedPlayerRosterPlayer.FullName,
                selectedPlayerRosterPlayer.Position, 
                betterThanLeague, 
                selectedRosterID, 
                userRosters
            );

            // A failed check hides this player's Drop button and stops here, so away bids are
            // cleared and navigation happens only after a successful drop.
            if (dropPlayerOKAwayFlag == false)
            {
                selectedPlayerRosterPlayer.ShowDropButton = false;
                return;
            }

            // Clear away bids via ViewModel
            await this.ViewModel.ClearRosterAwayBidsAsync();

            await this.ViewModel.NavigateToBidGroupsPage();
        }
    }
}

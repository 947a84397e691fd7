/*
 * Builds a review screen entirely in code, binding labels, an entry, lists, checkboxes and buttons
 * by property path to a bid-group review view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Views.MicroControls;
using CALMEDOR.Services;
using CALMEDOR.Helpers;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        private ActivityIndicator ActivityIndicator;

        public GlobalBidGroupReviewPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every binding path resolves against the page's BindingContext, which is not assigned
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            var backButton = new Button { Text = "Back" };
            backButton.SetBinding(Button.CommandProperty, nameof(GlobalBidGroupReviewViewModel.ReturnToBidGroupsLandingCommand));

            // Primary player details
            var playerNameLabel = new Label { FontAttributes = FontAttributes.Bold };
            playerNameLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.PlayerNameFormattedString");

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.PositionFormattedString");

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.NFLTeamFormattedString");

            var availabilityBulletLabel = new Label();
            availabilityBulletLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.AvailabilityLinkBullet");

            var availabilityLinkLabel = new Label();
            availabilityLinkLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.AvailabilityLinkString");

            var playerIdLabel = new Label();
            playerIdLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.PlayerID", BindingMode.TwoWay);

            var bidAmountEntry = new Entry { Keyboard = Keyboard.Numeric };
            bidAmountEntry.SetBinding(Entry.TextProperty, "PrimaryPlayer.BidAmount", BindingMode.TwoWay);

            // Contingency players
            var contingencyPlayersLabel = new Label { Text = "Contingency Players", FontAttributes = FontAttributes.Bold };
            contingencyPlayersLabel.SetBinding(IsVisibleProperty, nameof(GlobalBidGroupReviewViewModel.ContingencyPlayersSet));

            var contingencyPlayersList = new ListView
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new TextCell();
                    cell.SetBinding(TextCell.TextProperty, nameof(GlobalBidGroupRequestedPlayer.PlayerNameFormattedString));
                    return cell;
                })
            };
            contingencyPlayersList.SetBinding(ListView.ItemsSourceProperty, nameof(GlobalBidGroupReviewViewModel.ContingencyPlayers));
            contingencyPlayersList.SetBinding(IsVisibleProperty, nameof(GlobalBidGroupReviewViewModel.ContingencyPlayersSet));

            // Drop players
            var dropPlayersList = new ListView();
            dropPlayersList.SetBinding(ListView.ItemsSourceProperty, "CurrentGlobalBidGroup.GlobalBidGroupDropPlayers", BindingMode.TwoWay);

            // Options
            var orderTeamsCheckBox = new CheckBox();
            orderTeamsCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(GlobalBidGroupReviewViewModel.OrderTeamsByUsersSortOrder), BindingMode.TwoWay);

            var hideEmptyBidGroupsCheckBox = new CheckBox();
            hideEmptyBidGroupsCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(GlobalBidGroupReviewViewModel.HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers), BindingMode.TwoWay);

            var previousStepButton = new Button { Text = "Previous" };
            previousStepButton.SetBinding(Button.CommandProperty, nameof(GlobalBidGroupReviewViewModel.GoToPreviousStepCommand));

            var createBidGroupsButton = new Button();
            createBidGroupsButton.SetBinding(Button.TextProperty, nameof(GlobalBidGroupReviewViewModel.CreateBidGroupsButtonLabel), BindingMode.TwoWay);
            createBidGroupsButton.SetBinding(Button.CommandProperty, nameof(GlobalBidGroupReviewViewModel.PreviewCreateLeagueBidGroupsCommand));

            var refreshButton = new Button { Text = "Refresh" };
            refreshButton.SetBinding(Button.CommandProperty, nameof(GlobalBidGroupReviewViewModel.RefreshProposedLeagueBidGroupsCommand));

            // Proposed league bid groups
            var proposedLeagueBidGroupsList = new ListView();
            proposedLeagueBidGroupsList.SetBinding(ListView.ItemsSourceProperty, nameof(GlobalBidGroupReviewViewModel.ProposedLeagueBidGroups), BindingMode.TwoWay);

            ActivityIndicator = new ActivityIndicator();
            ActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(GlobalBidGroupReviewViewModel.IsBusy), BindingMode.TwoWay);
            ActivityIndicator.SetBinding(IsVisibleProperty, nameof(GlobalBidGroupReviewViewModel.IsBusy), BindingMode.TwoWay);

            Content = new StackLayout
            {
                Padding = 10,
                Children =
                {
                    backButton,
                    playerNameLabel,
                    positionLabel,
                    teamLabel,
                    availabilityBulletLabel,
                    availabilityLinkLabel,
                    playerIdLabel,
                    bidAmountEntry,
                    contingencyPlayersLabel,
                    contingencyPlayersList,
                    dropPlayersList,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { orderTeamsCheckBox, new Label { Text = "Order teams by my sort order", VerticalOptions = LayoutOptions.Center } }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { hideEmptyBidGroupsCheckBox, new Label { Text = "Hide bid groups with no available requested players", VerticalOptions = LayoutOptions.Center } }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { previousStepButton, createBidGroupsButton, refreshButton }
                    },
                    ActivityIndicator,
                    proposedLeagueBidGroupsList
                }
            };
        }
    }
}

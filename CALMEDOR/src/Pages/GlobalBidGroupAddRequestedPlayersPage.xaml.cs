/*
 * Builds the page in code, binding controls, row heights and commands to view-model properties by
 * name.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    #region Constructor
    public GlobalBidGroupAddRequestedPlayersPage()
	{
        InitializeComponent();
    }
    #endregion

    #region Layout
    /// <summary>
    /// The busy overlay is added last and spans every row, so it draws above all content.
    /// </summary>
    private void InitializeComponent()
    {
        var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.AppearingCommand));
        appearingBehavior.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        Behaviors.Add(appearingBehavior);

        var contingencyLabelRow = new RowDefinition();
        contingencyLabelRow.SetBinding(RowDefinition.HeightProperty, "ContingencyPlayersLabelRowHeight");
        var contingencySeparatorRow = new RowDefinition();
        contingencySeparatorRow.SetBinding(RowDefinition.HeightProperty, "ContingencyPlayersSeparatorRowHeight");
        var contingencyPlayersRow = new RowDefinition();
        contingencyPlayersRow.SetBinding(RowDefinition.HeightProperty, "ContingencyPlayersRowHeight");
        var stepNavigationRow = new RowDefinition();
        stepNavigationRow.SetBinding(RowDefinition.HeightProperty, "StepNavigationButtonsRowHeight");

        var rootGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                contingencyLabelRow,
                contingencySeparatorRow,
                contingencyPlayersRow,
                stepNavigationRow
            }
        };

        // Header
        var returnButton = new Button { Text = "Back" };
        returnButton.SetBinding(Button.CommandProperty, "ReturnToBidGroupsLandingCommand");

        var stepNumberLabel = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
        stepNumberLabel.SetBinding(Label.TextProperty, "StepNumber");

        var yourLeaguesButton = new Button { Text = "Your Leagues" };
        yourLeaguesButton.SetBinding(Button.CommandProperty, "ShowYourLeaguesPanelCommand");

        var headerGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            }
        };
        headerGrid.Add(returnButton, 0, 0);
        headerGrid.Add(stepNumberLabel, 1, 0);
        headerGrid.Add(yourLeaguesButton, 2, 0);
        rootGrid.Add(headerGrid, 0, 0);

        // Bidding disabled message
        var biddingDisabledLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
        biddingDisabledLabel.SetBinding(VisualElement.IsVisibleProperty, "BiddingDisabled");
        biddingDisabledLabel.SetBinding(Label.TextProperty, "BiddingDisabledMessage");
        rootGrid.Add(biddingDisabledLabel, 0, 1);

        // Search panel
        var searchPanel = new VerticalStackLayout();
        searchPanel.SetBinding(VisualElement.IsVisibleProperty, "ShowAvailablePlayers");
        searchPanel.SetBinding(VisualElement.HeightRequestProperty, "SearchPanelHeight");
        rootGrid.Add(searchPanel, 0, 2);

        // Free agents (position filters, search, players list) and the leagues panel
        rootGrid.Add(new VerticalStackLayout { CreatePositionFilterBar(), CreateRequestedPlayersSection() }, 0, 2);

        // Primary player
        var bidAmountEntry = new Entry { Keyboard = Keyboard.Numeric, Placeholder = "Bid Amount" };
        bidAmountEntry.SetBinding(Entry.TextProperty, "PrimaryPlayer.BidAmount");

        var playerNameLabel = new Label();
        playerNameLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.PlayerNameFormattedString");

        var positionLabel = new Label();
        positionLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.PositionFormattedString");

        var nflTeamLabel = new Label();
        nflTeamLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.NFLTeamFormattedString");

        var availabilityBulletLabel = new Label();
        availabilityBulletLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.AvailabilityLinkBullet");

        var availabilityLinkLabel = new Label { TextDecorations = TextDecorations.Underline };
        availabilityLinkLabel.SetBinding(Label.TextProperty, "PrimaryPlayer.AvailabilityLinkString");
        var availabilityTap = new TapGestureRecognizer();
        availabilityTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPlayerAvailabilityCommand");
        availabilityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "PrimaryPlayer.PlayerID");
        availabilityLinkLabel.GestureRecognizers.Add(availabilityTap);

        var moveDownButton = new Button { Text = "Move Down" };
        moveDownButton.SetBinding(VisualElement.IsVisibleProperty, "ContingencyPlayersSet");
        moveDownButton.SetBinding(Button.CommandProperty, "MovePlayerDownCommand");
        moveDownButton.SetBinding(Button.CommandParameterProperty, "PrimaryPlayer");

        var removeButton = new Button { Text = "Remove" };
        removeButton.SetBinding(Button.CommandProperty, "RemovePlayerCommand");
        removeButton.SetBinding(Button.CommandParameterProperty, "PrimaryPlayer");

        var primaryPlayerPanel = new VerticalStackLayout
        {
            bidAmountEntry,
            playerNameLabel,
            new HorizontalStackLayout { positionLabel, nflTeamLabel, availabilityBulletLabel, availabilityLinkLabel },
            new HorizontalStackLayout { moveDownButton, removeButton }
        };
        primaryPlayerPanel.SetBinding(VisualElement.IsVisibleProperty, "PrimaryPlayerSet");
        rootGrid.Add(primaryPlayerPanel, 0, 3);

        // Contingency players
        var contingencyPlayersLabel = new Label { Text = "Contingency Players" };
        contingencyPlayersLabel.SetBinding(VisualElement.IsVisibleProperty, "ContingencyPlayersSet");
        rootGrid.Add(contingencyPlayersLabel, 0, 4);

        var contingencySeparator = new BoxView { HeightRequest = 1 };
        contingencySeparator.SetBinding(VisualElement.IsVisibleProperty, "ContingencyPlayersSet");
        rootGrid.Add(contingencySeparator, 0, 5);

        var contingencyPlayersView = new CollectionView { ItemTemplate = CreateRequestedPlayerTemplate() };
        contingencyPlayersView.SetBinding(ItemsView.ItemsSourceProperty, "ContingencyPlayers");
        rootGrid.Add(contingencyPlayersView, 0, 6);

        // Previous / next step
        rootGrid.Add(CreateStepNavigationBar(), 0, 7);

        // Busy overlay
        var busyIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
        busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

        var busyGrid = new Grid { busyIndicator };
        busyGrid.SetBinding(VisualElement.IsVisibleProperty, "BusyGridIsVisible");
        rootGrid.Add(busyGrid, 0, 0);
        Grid.SetRowSpan(busyGrid, rootGrid.RowDefinitions.Count);

        Content = rootGrid;
    }
    #endregion
}

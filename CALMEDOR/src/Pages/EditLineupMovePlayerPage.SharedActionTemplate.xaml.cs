/*
 * Builds, in code, the view for one lineup action: a starting-slot button, a player headshot and
 * details, next-game info, an open-slot label and an action button. Most elements bind to paths on
 * their inherited binding context, so one template can be reused for each item it is applied to.
 * The two commands bind to the page's view model instead and pass item data as their parameter.
 * Player parts appear only when ShowPlayerDetails is true, and the open-slot label only when
 * ShowOpenSlotDetails is true.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class EditLineupMovePlayerPage : ContentPage
{
    /// <summary>
    /// The DataTemplate calls CreateLineupActionView each time it creates content, so each item
    /// gets its own control tree; the static property holds only the factory.
    /// </summary>
    internal static DataTemplate LineupActionTemplate { get; } = new DataTemplate(CreateLineupActionView);

    private static View CreateLineupActionView()
    {
        // One relative source shared by both command bindings; it resolves to the nearest ancestor
        // whose BindingContext is an EditLineupMovePlayerPageViewModel, so commands come from the
        // page rather than from the item.
        var pageViewModelSource = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMovePlayerPageViewModel));

        var slotButton = new Button();
        slotButton.SetBinding(VisualElement.StyleProperty, "TargetStartingSlot.StartingSlotButtonStyle");
        slotButton.SetBinding(Button.TextProperty, "TargetStartingSlot.SlotLabelFormatted");

        var headshotImage = new Image();
        headshotImage.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));
        headshotImage.SetBinding(Image.SourceProperty, "TargetPlayer.HeadshotImageUrl");

        var nameLabel = new Label();
        nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");

        var injuryLabel = new Label();
        injuryLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");

        var positionLabel = new Label();
        positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
        positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");

        var teamLabel = new Label();
        teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");

        var playerInfo = new VerticalStackLayout
        {
            Children = { nameLabel, injuryLabel, positionLabel, teamLabel }
        };
        playerInfo.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

        var playerCardTap = new TapGestureRecognizer();
        playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(EditLineupMovePlayerPageViewModel.ShowPlayerCardCommand), source: pageViewModelSource));
        // Passes only the item's TargetPlayer, not the whole action, to ShowPlayerCardCommand.
        playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(LineupActionForMobile.TargetPlayer));
        playerInfo.GestureRecognizers.Add(playerCardTap);

        var opponentLabel = new Label();
        opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");

        var kickoffLabel = new Label();
        kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");

        var nextGameInfo = new VerticalStackLayout
        {
            Children = { opponentLabel, kickoffLabel }
        };
        nextGameInfo.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

        var openSlotLabel = new Label();
        openSlotLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowOpenSlotDetails));
        openSlotLabel.SetBinding(Label.TextProperty, nameof(LineupActionForMobile.MoveToOpenSlotLabel));

        var actionButton = new Button();
        actionButton.SetBinding(Button.TextProperty, nameof(LineupActionForMobile.ActionButtonLabel));
        actionButton.SetBinding(Button.CommandProperty, new Binding(nameof(EditLineupMovePlayerPageViewModel.ExecuteLineupActionCommand), source: pageViewModelSource));
        // The "." path binds the whole item, so ExecuteLineupActionCommand receives the entire
        // action, unlike the player-card tap.
        actionButton.SetBinding(Button.CommandParameterProperty, ".");

        // Child order sets the stacking order, top to bottom.
        return new VerticalStackLayout
        {
            Children = { slotButton, headshotImage, playerInfo, nextGameInfo, openSlotLabel, actionButton }
        };
    }
}

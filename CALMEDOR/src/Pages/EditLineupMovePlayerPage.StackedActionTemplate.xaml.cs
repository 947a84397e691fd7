/*
 * Builds, in code, the row template for a list of lineup actions on the move-player page. Each
 * row's display bindings resolve against a LineupActionForMobile item, while its two commands bind
 * to the page's EditLineupMovePlayerPageViewModel found further up the tree. Player and game
 * details and the open-slot label are shown or hidden by two flags on the item. The action button
 * sends the row item itself to the view model.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class EditLineupMovePlayerPage : ContentPage
{
    public EditLineupMovePlayerPage()
    {
        InitializeComponent();
    }

    internal static DataTemplate CreateLineupActionTemplate()
    {
        // The factory runs once per created row, so each row gets its own controls, gesture and
        // relative source.
        return new DataTemplate(() =>
        {
            // The commands live on the page view model, not on the row item, so this source walks
            // up the ancestors to the first binding context of that type; bindings without a
            // source resolve against the row item.
            var viewModelSource = new RelativeBindingSource(
                RelativeBindingSourceMode.FindAncestorBindingContext,
                typeof(EditLineupMovePlayerPageViewModel));

            var headshot = new Image();
            headshot.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));
            headshot.SetBinding(Image.SourceProperty, "TargetPlayer.HeadshotImageUrl");

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");

            var injuryLabel = new Label();
            injuryLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
            positionLabel.SetBinding(StyleProperty, "TargetPlayer.PositionColorStyle");

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");

            var showPlayerCard = new TapGestureRecognizer();
            showPlayerCard.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding(nameof(EditLineupMovePlayerPageViewModel.ShowPlayerCardCommand), source: viewModelSource));
            // Passes only the row's TargetPlayer, not the whole row item, as the
            // ShowPlayerCardCommand argument.
            showPlayerCard.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(LineupActionForMobile.TargetPlayer));

            var playerDetails = new VerticalStackLayout
            {
                Children = { nameLabel, injuryLabel, positionLabel, teamLabel }
            };
            playerDetails.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));
            // Only this stack carries the tap gesture, so tapping the headshot or the game details
            // does not open the player card.
            playerDetails.GestureRecognizers.Add(showPlayerCard);

            var opponentLabel = new Label();
            opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");

            var kickoffLabel = new Label();
            kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");

            var gameDetails = new VerticalStackLayout
            {
                Children = { opponentLabel, kickoffLabel }
            };
            gameDetails.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

            var openSlotLabel = new Label();
            openSlotLabel.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowOpenSlotDetails));
            openSlotLabel.SetBinding(Label.TextProperty, nameof(LineupActionForMobile.MoveToOpenSlotLabel));

            var actionButton = new Button();
            actionButton.SetBinding(Button.TextProperty, nameof(LineupActionForMobile.ActionButtonLabel));
            actionButton.SetBinding(Button.CommandProperty,
                new Binding(nameof(EditLineupMovePlayerPageViewModel.ExecuteLineupActionCommand), source: viewModelSource));
            // "." binds the whole row item as the parameter, so ExecuteLineupActionCommand knows
            // which action was chosen.
            actionButton.SetBinding(Button.CommandParameterProperty, ".");

            // Children lay out left to right in this order; hidden ones take no space.
            return new HorizontalStackLayout
            {
                Children = { headshot, playerDetails, gameDetails, openSlotLabel, actionButton }
            };
        });
    }
}

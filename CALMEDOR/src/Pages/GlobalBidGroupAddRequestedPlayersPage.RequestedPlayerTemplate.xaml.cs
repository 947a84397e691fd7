/*
 * Builds the row template for the list of requested players in a bid group. Each row binds its
 * labels, bid entry and button visibility to one requested-player item. Its commands are read from
 * the page's view model, which is found by walking up the visual tree. The row's own binding
 * context stays on the item.
 */
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Humanizer;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    // Item layout for each requested player in the bid group list.
    private static DataTemplate CreateRequestedPlayerTemplate()
    {
        // The factory lambda runs for each row the list creates, so every row gets its own
        // controls and bindings; the row's binding context is its item.
        return new DataTemplate(() =>
        {
            // Finds the nearest ancestor whose BindingContext is this view model type. Row
            // controls can then reach page-level commands without leaving the item's context.
            var pageViewModel = new RelativeBindingSource(
                RelativeBindingSourceMode.FindAncestorBindingContext,
                typeof(GlobalBidGroupAddRequestedPlayersPageViewModel));

            var bidEntry = new Entry { Keyboard = Keyboard.Numeric };
            // TwoWay writes the typed text back into the item's BidAmount, so bids edited in the
            // list are held on the items themselves.
            bidEntry.SetBinding(Entry.TextProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.BidAmount), BindingMode.TwoWay));

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.PlayerNameFormattedString)));

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.PositionFormattedString)));

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.NFLTeamFormattedString)));

            var bulletSpan = new Span();
            bulletSpan.SetBinding(Span.TextProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.AvailabilityLinkBullet)));

            var availabilitySpan = new Span();
            availabilitySpan.SetBinding(Span.TextProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.AvailabilityLinkString)));

            var availabilityTap = new TapGestureRecognizer();
            availabilityTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.ShowPlayerAvailabilityCommand), source: pageViewModel));
            // The availability command receives only the PlayerID, not the whole item.
            availabilityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.PlayerID)));
            // The tap is attached to the availability span alone, so tapping the bullet span in
            // the same label does nothing.
            availabilitySpan.GestureRecognizers.Add(availabilityTap);

            var availabilityLabel = new Label
            {
                FormattedText = new FormattedString { Spans = { bulletSpan, availabilitySpan } }
            };

            var upButton = new Button { Text = "Up" };
            // The item's flags decide when Up and Down show, so rows can hide moves that do not
            // apply to them.
            upButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.ShowUpButton)));
            upButton.SetBinding(Button.CommandProperty,
                new Binding(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.MovePlayerUpCommand), source: pageViewModel));
            // "." binds the item itself, so the move and remove commands get the whole requested
            // player to act on.
            upButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

            var downButton = new Button { Text = "Down" };
            downButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(GlobalBidGroupRequestedPlayer.ShowDownButton)));
            downButton.SetBinding(Button.CommandProperty,
                new Binding(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.MovePlayerDownCommand), source: pageViewModel));
            downButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

            var removeButton = new Button { Text = "Remove" };
            removeButton.SetBinding(Button.CommandProperty,
                new Binding(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.RemovePlayerCommand), source: pageViewModel));
            removeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

            // The child order sets the left-to-right layout: the bid box, then the stacked player
            // details, then the buttons.
            return new HorizontalStackLayout
            {
                Children =
                {
                    bidEntry,
                    new VerticalStackLayout
                    {
                        Children = { nameLabel, positionLabel, teamLabel, availabilityLabel }
                    },
                    upButton,
                    downButton,
                    removeButton
                }
            };
        });
    }
}

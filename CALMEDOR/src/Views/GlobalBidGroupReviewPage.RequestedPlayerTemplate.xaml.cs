/*
 * Builds, in code, the row template for the page's list of requested players, where each row binds
 * to one GlobalBidGroupRequestedPlayer item. A row shows an editable numeric bid, the player's
 * name, position, team and availability text, and up and down buttons. The buttons' visibility
 * comes from the item, while their commands come from the page's BindingContext. The page
 * therefore needs a BindingContext exposing MoveRequestedPlayerUpCommand and
 * MoveRequestedPlayerDownCommand, or the buttons get no command.
 */
using CALMEDOR.Views.Popups;
using CALMEDOR.Services;
using CALMEDOR.Shared;
using CALMEDOR.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        /// <summary>
        /// Looked up through DependencyService on each read; the page stores no instance of its
        /// own.
        /// </summary>
        PlayerService PlayerDataStore => DependencyService.Get<PlayerService>();

        DataTemplate CreateRequestedPlayerTemplate()
        {
            // The factory runs once per created cell, so every row gets its own controls, all
            // bound to that cell's item.
            return new DataTemplate(() =>
            {
                var bidEntry = new Entry { Keyboard = Keyboard.Numeric };
                // Entry.Text binds two-way by default, so edits are written back to the item's
                // BidAmount.
                bidEntry.SetBinding(Entry.TextProperty, nameof(GlobalBidGroupRequestedPlayer.BidAmount));

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.PlayerNameFormattedString));

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.PositionFormattedString));

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.NFLTeamFormattedString));

                var availabilityBulletLabel = new Label();
                availabilityBulletLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.AvailabilityLinkBullet));

                var availabilityLinkLabel = new Label();
                availabilityLinkLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.AvailabilityLinkString));
                // ClassId holds the item's PlayerID, so this label carries which player its link
                // belongs to.
                availabilityLinkLabel.SetBinding(Element.ClassIdProperty, nameof(GlobalBidGroupRequestedPlayer.PlayerID));

                var upButton = new Button();
                upButton.SetBinding(VisualElement.IsVisibleProperty, nameof(GlobalBidGroupRequestedPlayer.ShowUpButton));
                // The command comes from the page's BindingContext and "." binds the whole row item
                // as the parameter, so the up/down command knows which player to move.
                upButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MoveRequestedPlayerUpCommand", source: this));
                upButton.SetBinding(Button.CommandParameterProperty, ".");

                var downButton = new Button();
                downButton.SetBinding(VisualElement.IsVisibleProperty, nameof(GlobalBidGroupRequestedPlayer.ShowDownButton));
                downButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MoveRequestedPlayerDownCommand", source: this));
                downButton.SetBinding(Button.CommandParameterProperty, ".");

                var rowTap = new TapGestureRecognizer();
                // Only the parameter is bound here, set to the row item itself.
                rowTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                // Bid entry first, then a column with the name above a line of position, team,
                // bullet and link, then the two move buttons.
                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        bidEntry,
                        new StackLayout
                        {
                            Children =
                            {
                                nameLabel,
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { positionLabel, teamLabel, availabilityBulletLabel, availabilityLinkLabel }
                                }
                            }
                        },
                        upButton,
                        downButton
                    }
                };
                // Attached to the outer row rather than a child, so it covers the whole cell
                // layout.
                row.GestureRecognizers.Add(rowTap);

                // List templates must produce a Cell, so the layout is wrapped in a ViewCell.
                return new ViewCell { View = row };
            });
        }
    }
}

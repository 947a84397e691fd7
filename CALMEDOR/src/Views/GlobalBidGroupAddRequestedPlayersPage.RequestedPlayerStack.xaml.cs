/*
 * Builds the item template for a list of requested players. Each row is a three-column grid: an
 * editable numeric bid, the player's name and details, and up/down buttons. Every field binds to a
 * property of that row's GlobalBidGroupRequestedPlayer. The move commands are taken from the
 * enclosing page's BindingContext, so reordering is handled there rather than in the row.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Extensions;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Models.Detail;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModels.Detail;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage {
		/// <summary>
		/// The factory lambda runs once for each cell the list creates, so every row gets its own
		/// controls, which bind to that row's player through the inherited BindingContext.
		/// </summary>
		private static DataTemplate CreateRequestedPlayerItemTemplate()
		{
			return new DataTemplate(() =>
			{
				Entry bidAmountEntry = new Entry { Keyboard = Keyboard.Numeric };
				// Entry.Text binds two-way by default, so typed amounts are written back to
				// BidAmount; the numeric keyboard only shapes input and does not validate it.
				bidAmountEntry.SetBinding(Entry.TextProperty, nameof(GlobalBidGroupRequestedPlayer.BidAmount));

				Label playerNameLabel = new Label();
				playerNameLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.PlayerNameFormattedString));

				Label positionLabel = new Label();
				positionLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.PositionFormattedString));

				Label teamLabel = new Label();
				teamLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.NFLTeamFormattedString));

				Label availabilityBulletLabel = new Label();
				availabilityBulletLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.AvailabilityLinkBullet));

				Label availabilityLinkLabel = new Label();
				availabilityLinkLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupRequestedPlayer.AvailabilityLinkString));

				Grid row = new Grid();
				// The row's ClassId is set to the player's PlayerID, tagging the view with the
				// player it shows.
				row.SetBinding(Element.ClassIdProperty, nameof(GlobalBidGroupRequestedPlayer.PlayerID));

				Button upButton = new Button { Text = "▲" };
				// Each move button is shown only while its matching flag on the player is true.
				upButton.SetBinding(VisualElement.IsVisibleProperty, nameof(GlobalBidGroupRequestedPlayer.ShowUpButton));
				// The command comes from the page's BindingContext and "." binds the whole player
				// object as the parameter, so the command knows which player to move.
				upButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerUpCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(GlobalBidGroupAddRequestedPlayersPage))));
				upButton.SetBinding(Button.CommandParameterProperty, ".");

				Button downButton = new Button { Text = "▼" };
				downButton.SetBinding(VisualElement.IsVisibleProperty, nameof(GlobalBidGroupRequestedPlayer.ShowDownButton));
				downButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerDownCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(GlobalBidGroupAddRequestedPlayersPage))));
				downButton.SetBinding(Button.CommandParameterProperty, ".");

				TapGestureRecognizer rowTapGesture = new TapGestureRecognizer();
				// "." makes the tapped row's whole player object the gesture's parameter.
				rowTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				row.GestureRecognizers.Add(rowTapGesture);

				StackLayout playerDetails = new StackLayout
				{
					Children =
					{
						playerNameLabel,
						new StackLayout
						{
							Orientation = StackOrientation.Horizontal,
							Children = { positionLabel, teamLabel, availabilityBulletLabel, availabilityLinkLabel }
						}
					}
				};

				StackLayout moveButtons = new StackLayout
				{
					Children = { upButton, downButton }
				};

				// The Auto, Star, Auto columns give the bid entry and the buttons their natural
				// widths, and the player details fill the remaining width.
				row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				row.Children.Add(bidAmountEntry, 0, 0);
				row.Children.Add(playerDetails, 1, 0);
				row.Children.Add(moveButtons, 2, 0);

				// Wrapping the grid in a ViewCell makes the template usable as a ListView cell.
				return new ViewCell { View = row };
			});
		}
	}
}

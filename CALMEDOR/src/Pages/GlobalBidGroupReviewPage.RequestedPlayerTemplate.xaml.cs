/*
 * Builds the row template for a requested player in a bid group: an availability image, then the
 * player name and bid amount, both styled by availability, laid out side by side. Tapping the bid
 * amount runs the page view model's edit command for that row's item.
 */
using CommunityToolkit.Maui.Core;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;
public partial class GlobalBidGroupReviewPage : ContentPage
{
	#region TEMPLATES
	private static DataTemplate CreateRequestedPlayerTemplate()
	{
		// The factory runs once per displayed item, so each row gets its own controls and tap
		// recognizer.
		return new DataTemplate(() =>
		{
			var availabilityImage = new Image();
			availabilityImage.SetBinding(Image.SourceProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.LeaguePlayerAvailabilityImageSourceFilename));

			var playerNameLabel = new Label();
			playerNameLabel.SetBinding(Label.TextProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.PlayerName));
			playerNameLabel.SetBinding(VisualElement.StyleProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.LeaguePlayerAvailabilityLabelStyle));

			var bidAmountLabel = new Label();
			bidAmountLabel.SetBinding(VisualElement.StyleProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.LeaguePlayerAvailabilityLabelStyle));
			bidAmountLabel.SetBinding(Label.TextProperty, nameof(ProposedLeagueBidGroup_RequestedPlayer.BidAmount));

			var editBidTap = new TapGestureRecognizer();
			// The command lives on the page view model, not the row item, so the binding searches
			// up for that ancestor's binding context.
			editBidTap.SetBinding(TapGestureRecognizer.CommandProperty,
				new Binding(nameof(GlobalBidGroupReviewPageViewModel.EditPlayerBidAmountForLeagueCommand),
					source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(GlobalBidGroupReviewPageViewModel))));
			// "." passes the whole row item, telling the command which player to edit.
			editBidTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
			bidAmountLabel.GestureRecognizers.Add(editBidTap);

			return new HorizontalStackLayout
			{
				Children = { availabilityImage, playerNameLabel, bidAmountLabel }
			};
		});
	}
	#endregion //TEMPLATES
}

/*
 * Builds in code the item template for a list of free agents. Each row is a vertical stack of
 * controls bound to the free agent that is the row's binding context. Its two commands are bound
 * to the page's view model, found by walking up the visual tree. Each command receives the whole
 * free agent as its parameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class BidGroupsAddPlayerPage : ContentPage
{
	private static DataTemplate CreateFreeAgentItemTemplate()
	{
		// The factory runs for each row the template creates, so no control is shared between
		// rows.
		return new DataTemplate(() =>
		{
			// Resolves to the binding context of the nearest ancestor whose context is a
			// BidGroupsAddPlayerPageViewModel. It is needed because the row's own context, the
			// free agent, does not hold these commands.
			var viewModelSource = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BidGroupsAddPlayerPageViewModel));

			var headshotImage = new Image();
			headshotImage.SetBinding(Image.SourceProperty, nameof(FAABFreeAgent.HeadshotImageUrl));

			var fullNameLabel = new Label();
			fullNameLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.FullName));

			var playerInfo = new HorizontalStackLayout
			{
				Children = { headshotImage, fullNameLabel }
			};

			var showPlayerCardTap = new TapGestureRecognizer();
			showPlayerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(BidGroupsAddPlayerPageViewModel.ShowPlayerCardCommand), source: viewModelSource));
			// The "." path binds to the row's context itself, so the command gets the
			// FAABFreeAgent rather than one of its properties.
			showPlayerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			playerInfo.GestureRecognizers.Add(showPlayerCardTap);

			var positionLabel = new Label();
			positionLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.Position));
			// Both text and style come from the item, so each position can carry its own style.
			positionLabel.SetBinding(Label.StyleProperty, nameof(FAABFreeAgent.PositionColorStyle));

			var teamLabel = new Label();
			teamLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.NFLTeam));

			var injuryStatusLabel = new Label();
			injuryStatusLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.InjuryStatus));

			var nextGameOpponentLabel = new Label();
			nextGameOpponentLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.NextGameOpponent));

			var avgFantasyPointsLabel = new Label();
			avgFantasyPointsLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.AvgFantasyPoints));

			var percentageOwnedLabel = new Label();
			percentageOwnedLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.PercentageOwned));

			var projectedFantasyPointsLabel = new Label();
			projectedFantasyPointsLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.ProjectedFantasyPoints));

			var addButton = new Button();
			// The button's visibility and the locked reason's visibility are bound to separate
			// flags on the item.
			addButton.SetBinding(VisualElement.IsVisibleProperty, nameof(FAABFreeAgent.ShowAddButton));
			addButton.SetBinding(Button.CommandProperty, new Binding(nameof(BidGroupsAddPlayerPageViewModel.AddPlayerCommand), source: viewModelSource));
			addButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

			var lockedReasonLabel = new Label();
			lockedReasonLabel.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.LockedReason));
			lockedReasonLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(FAABFreeAgent.ShowLockedReason));

			return new VerticalStackLayout
			{
				Children =
				{
					playerInfo,
					positionLabel,
					teamLabel,
					injuryStatusLabel,
					nextGameOpponentLabel,
					avgFantasyPointsLabel,
					percentageOwnedLabel,
					projectedFantasyPointsLabel,
					addButton,
					lockedReasonLabel
				}
			};
		});
	}
}

/*
 * Builds the row view for one bench entry on the lineup-move page as a two-row grid: a "BN"
 * button, a cached headshot, name with injury status, position and team, next-game opponent and
 * kickoff, a MOVE button, and a separator line. Named styles are looked up with FindStyle. Data
 * labels bind by path through TargetPlayer on the row's own binding context. The two commands bind
 * to the nearest ancestor binding context of type EditLineupMoveStartingSlotPageViewModel.
 */
using FFImageLoading.Maui;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages;

public partial class EditLineupMoveStartingSlotPage : ContentPage
{
 	private EditLineupMoveStartingSlotPageViewModel? vm = null;

	private Grid LoadLineupActionTemplate()
	{
		// Fixed columns take 41+47+84+60 = 232 units, so the star column for player details gets
		// the rest; a 400-wide row leaves it 168. Row 0 is 41 high for content, and row 1 is a
		// 1-unit strip for the separator.
		var rowGrid = new Grid
		{
			VerticalOptions = LayoutOptions.Start,
			HorizontalOptions = LayoutOptions.Fill,
			RowDefinitions =
			{
				new RowDefinition(new GridLength(41)),
				new RowDefinition(new GridLength(1))
			},
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(41)),
				new ColumnDefinition(new GridLength(47)),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(new GridLength(84)),
				new ColumnDefinition(new GridLength(60))
			}
		};

		var benchButton = new Button
		{
			Style = FindStyle("LineupMoveFLEXButton"),
			Text = "BN",
			Margin = new Thickness(1, 1, 1, 1)
		};
		Grid.SetRow(benchButton, 0);
		Grid.SetColumn(benchButton, 0);
		rowGrid.Children.Add(benchButton);

		// If the bound headshot URL fails to load, the ErrorPlaceholder file is shown instead.
		var headshot = new CachedImage
		{
			Style = FindStyle("PlayerImage"),
			BackgroundColor = Colors.Transparent,
			ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
		};
		headshot.SetBinding(CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
		Grid.SetRow(headshot, 0);
		Grid.SetColumn(headshot, 1);
		rowGrid.Children.Add(headshot);

		// Its 20- and 16-unit rows match gameGrid's, so the name line and the opponent line sit at
		// the same heights.
		var playerGrid = new Grid
		{
			RowSpacing = 0,
			ColumnSpacing = 0,
			Margin = new Thickness(0, 0, 5, 0),
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Auto)
			},
			RowDefinitions =
			{
				new RowDefinition(new GridLength(20)),
				new RowDefinition(new GridLength(16))
			}
		};
		Grid.SetRow(playerGrid, 0);
		Grid.SetColumn(playerGrid, 2);

		var nameStack = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Spacing = 0,
			HorizontalOptions = LayoutOptions.Fill
		};
		Grid.SetRow(nameStack, 0);
		Grid.SetColumnSpan(nameStack, 4);

		var nameLabel = new Label
		{
			Style = FindStyle("PlayerCardLink"),
			HorizontalOptions = LayoutOptions.Start
		};
		nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");
		Grid.SetRow(nameLabel, 0);
		Grid.SetColumn(nameLabel, 0);
		Grid.SetColumnSpan(nameLabel, 4);

		var playerCardTap = new TapGestureRecognizer();
		// The row's binding context is the list item, not the page view model, so the command is
		// found by walking up to the first ancestor whose binding context has the view model type.
		playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty,
			new Binding("ShowPlayerCardCommand",
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMoveStartingSlotPageViewModel))));
		// Tapping the name passes only the TargetPlayer object, unlike MOVE, which passes the
		// whole item.
		playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
		nameLabel.GestureRecognizers.Add(playerCardTap);
		nameStack.Children.Add(nameLabel);

		var injuryLabel = new Label
		{
			TextColor = Colors.Red,
			FontSize = 12,
			Margin = new Thickness(2, 3, 0, 0),
			HorizontalOptions = LayoutOptions.Start
		};
		injuryLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");
		nameStack.Children.Add(injuryLabel);
		playerGrid.Children.Add(nameStack);

		var positionStack = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			HorizontalOptions = LayoutOptions.Fill,
			Spacing = 0
		};
		Grid.SetRow(positionStack, 1);
		Grid.SetColumnSpan(positionStack, 2);

		var positionLabel = new Label
		{
			Margin = new Thickness(4, 0, 0, 0)
		};
		positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
		// Style is bound per player, so the position label's look follows the data rather than a
		// fixed style.
		positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
		positionStack.Children.Add(positionLabel);

		var teamLabel = new Label
		{
			Style = FindStyle("PlayerTeam")
		};
		teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
		positionStack.Children.Add(teamLabel);
		playerGrid.Children.Add(positionStack);
		rowGrid.Children.Add(playerGrid);

		var gameGrid = new Grid
		{
			RowSpacing = 0,
			RowDefinitions =
			{
				new RowDefinition(new GridLength(20)),
				new RowDefinition(new GridLength(16))
			}
		};
		Grid.SetRow(gameGrid, 0);
		Grid.SetColumn(gameGrid, 3);

		var opponentLabel = new Label
		{
			Style = FindStyle("TableOpponent"),
			Margin = new Thickness(0, 1, 0, 0)
		};
		opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
		Grid.SetRow(opponentLabel, 0);
		gameGrid.Children.Add(opponentLabel);

		var kickoffLabel = new Label
		{
			Style = FindStyle("TableOppDate")
		};
		kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
		Grid.SetRow(kickoffLabel, 1);
		gameGrid.Children.Add(kickoffLabel);
		rowGrid.Children.Add(gameGrid);

		var moveButton = new Button
		{
			Text = "MOVE",
			Style = FindStyle("SetLineupMoveButton")
		};
		moveButton.SetBinding(Button.CommandProperty,
			new Binding("ExecuteLineupActionCommand",
				source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMoveStartingSlotPageViewModel))));
		// The path "." passes the row's entire binding context to ExecuteLineupActionCommand.
		moveButton.SetBinding(Button.CommandParameterProperty, ".");
		Grid.SetRow(moveButton, 0);
		Grid.SetColumn(moveButton, 4);
		rowGrid.Children.Add(moveButton);

		var separator = new Border
		{
			Style = FindStyle("TableRowSeparator")
		};
		// Spans all five columns in the 1-unit row so the line runs the full width under each
		// entry.
		Grid.SetRow(separator, 1);
		Grid.SetColumn(separator, 0);
		Grid.SetColumnSpan(separator, 5);
		rowGrid.Children.Add(separator);

		// Nothing is bound here; the bindings resolve once the grid gets or inherits a binding
		// context.
		return rowGrid;
	}
}

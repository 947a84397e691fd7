/*
 * Builds, in code, the row template for a list of lineup move targets, where each row's item
 * exposes a TargetStartingSlot and a TargetPlayer. Each row shows a slot button, a headshot, the
 * player's name with injury status, position and team, the next opponent and kickoff, and a MOVE
 * button. The name tap and the MOVE button bind to commands on the ancestor
 * EditLineupMoveStartingSlotPageViewModel, not on the row item. Named styles are resolved through
 * FindStyle, which checks the page's resources and then the application's.
 */
using CALMEDOR.Services;
using CALMEDOR.Views;
using CALMEDOR.ViewModels;
using FFImageLoading.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages;

public partial class EditLineupMoveStartingSlotPage : ContentPage
{
	private DataTemplate CreateLineupActionTemplate()
	{
		// The factory lambda runs once for each row the list realizes, so every row gets its own
		// controls and bindings.
		return new DataTemplate(() =>
		{
			// There are five fixed-or-star columns: slot button 41, headshot 47, player info
			// taking the remaining width, opponent 84, and MOVE 60. A second row only 1 unit high
			// holds the separator.
			var rowGrid = new Grid
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.Fill,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(41) },
					new RowDefinition { Height = new GridLength(1) }
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(41) },
					new ColumnDefinition { Width = new GridLength(47) },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = new GridLength(84) },
					new ColumnDefinition { Width = new GridLength(60) }
				}
			};

			var slotButton = new Button { Margin = new Thickness(1, 1, 1, 1) };
			Grid.SetRow(slotButton, 0);
			Grid.SetColumn(slotButton, 0);
			// Both the style and the text come from the row's TargetStartingSlot, so each slot
			// button's look follows its own slot.
			slotButton.SetBinding(VisualElement.StyleProperty, new Binding("TargetStartingSlot.StartingSlotButtonStyle"));
			slotButton.SetBinding(Button.TextProperty, new Binding("TargetStartingSlot.SlotLabelFormatted"));
			rowGrid.Children.Add(slotButton);

			var headshot = new CachedImage();
			Grid.SetRow(headshot, 0);
			Grid.SetColumn(headshot, 1);
			headshot.SetBinding(CachedImage.SourceProperty, new Binding("TargetPlayer.HeadshotImageUrl"));
			headshot.Style = FindStyle("PlayerImage");
			headshot.BackgroundColor = Colors.Transparent;
			// If the bound headshot URL fails to load, the bundled anonymous_player.png is shown
			// instead.
			headshot.ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png");
			rowGrid.Children.Add(headshot);

			// Row heights of 20 and 16 carry the name line and the position/team line. The
			// opponent grid uses the same heights so both columns line up.
			var playerGrid = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				Margin = new Thickness(0, 0, 5, 0),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(20) },
					new RowDefinition { Height = new GridLength(16) }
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

			var nameLabel = new Label();
			Grid.SetRow(nameLabel, 0);
			Grid.SetColumn(nameLabel, 0);
			Grid.SetColumnSpan(nameLabel, 4);
			nameLabel.SetBinding(Label.TextProperty, new Binding("TargetPlayer.FirstInitialAndLastName"));
			nameLabel.Style = FindStyle("PlayerCardLink");
			nameLabel.HorizontalOptions = LayoutOptions.Start;
			var playerCardTap = new TapGestureRecognizer();
			// The row's BindingContext is the list item, so the command is found by walking up to
			// the nearest ancestor whose BindingContext is the page view model. The tapped row's
			// TargetPlayer is passed as the parameter.
			playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPlayerCardCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMoveStartingSlotPageViewModel))));
			playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("TargetPlayer"));
			nameLabel.GestureRecognizers.Add(playerCardTap);
			nameStack.Children.Add(nameLabel);

			var injuryLabel = new Label();
			injuryLabel.SetBinding(Label.TextProperty, new Binding("TargetPlayer.InjuryStatus"));
			injuryLabel.TextColor = Colors.Red;
			injuryLabel.FontSize = 12d;
			injuryLabel.Margin = new Thickness(2, 3, 0, 0);
			injuryLabel.HorizontalOptions = LayoutOptions.Start;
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

			var positionLabel = new Label();
			positionLabel.SetBinding(Label.TextProperty, new Binding("TargetPlayer.Position"));
			positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("TargetPlayer.PositionColorStyle"));
			positionLabel.Margin = new Thickness(4, 0, 0, 0);
			positionStack.Children.Add(positionLabel);

			var teamLabel = new Label();
			teamLabel.SetBinding(Label.TextProperty, new Binding("TargetPlayer.NFLTeam"));
			teamLabel.Style = FindStyle("PlayerTeam");
			positionStack.Children.Add(teamLabel);
			playerGrid.Children.Add(positionStack);
			rowGrid.Children.Add(playerGrid);

			// No column definitions are given, so the opponent and kickoff labels share a single
			// column and stack by row.
			var opponentGrid = new Grid
			{
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(20) },
					new RowDefinition { Height = new GridLength(16) }
				}
			};
			Grid.SetRow(opponentGrid, 0);
			Grid.SetColumn(opponentGrid, 3);

			var opponentLabel = new Label();
			Grid.SetRow(opponentLabel, 0);
			opponentLabel.SetBinding(Label.TextProperty, new Binding("TargetPlayer.NextGameOpponent"));
			opponentLabel.Style = FindStyle("TableOpponent");
			opponentLabel.Margin = new Thickness(0, 1, 0, 0);
			opponentGrid.Children.Add(opponentLabel);

			var kickoffLabel = new Label();
			Grid.SetRow(kickoffLabel, 1);
			kickoffLabel.SetBinding(Label.TextProperty, new Binding("TargetPlayer.NextGameKickoff"));
			kickoffLabel.Style = FindStyle("TableOppDate");
			opponentGrid.Children.Add(kickoffLabel);
			rowGrid.Children.Add(opponentGrid);

			var moveButton = new Button { Text = "MOVE" };
			Grid.SetRow(moveButton, 0);
			Grid.SetColumn(moveButton, 4);
			moveButton.Style = FindStyle("SetLineupMoveButton");
			moveButton.SetBinding(Button.CommandProperty, new Binding("ExecuteLineupActionCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMoveStartingSlotPageViewModel))));
			// The "." path passes the whole row item, so ExecuteLineupActionCommand receives both
			// the target slot and the player.
			moveButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			rowGrid.Children.Add(moveButton);

			var separator = new Border();
			Grid.SetRow(separator, 1);
			Grid.SetColumn(separator, 0);
			Grid.SetColumnSpan(separator, 5);
			separator.Style = FindStyle("TableRowSeparator");
			// This local color is set after the style, so it takes precedence over any
			// BackgroundColor setter in TableRowSeparator.
			separator.BackgroundColor = Color.FromArgb("#F2F4FB");
			rowGrid.Children.Add(separator);

			return rowGrid;
		});
	}

	/// <summary>
	/// Page-level resources are checked first, so a key defined there overrides an
	/// application-level one. The method returns null when the key is absent from both dictionaries
	/// or its value is not a Style. Assigning that null leaves the control with its default style.
	/// </summary>
	private Style FindStyle(string key)
	{
		if (Resources != null && Resources.TryGetValue(key, out object value))
			return value as Style;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value as Style;
		return null;
	}
}

/*
 * Builds, in code, the visual tree for one player row in the other team's asset list on the trade
 * creation page. LoadDataTemplate returns a two-row grid. The top row holds a headshot, a name
 * block with position and team, next-game details, average points and an add button. The bottom
 * row holds a thin separator. Text, images and some styles bind to the row's own player item,
 * while both commands bind to the ancestor whose binding context is the page view model. Named
 * styles come from application resources through FindResource.
 */
using FFImageLoading.Maui;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TradeCreationOtherTeamAssetsPage : ContentPage
{
	private sealed partial class PlayerRowTemplate
	{
		internal object LoadDataTemplate()
		{
			var rowGrid = new Grid
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.Fill,
				RowSpacing = 1
			};
			// Row 0 carries the content at 41 units and row 1 is the 1-unit separator; with
			// RowSpacing 1 each row is 41 + 1 + 1 = 43 units tall.
			rowGrid.RowDefinitions.Add(new RowDefinition(new GridLength(41)));
			rowGrid.RowDefinitions.Add(new RowDefinition(new GridLength(1)));
			// Four columns are fixed (47 + 78 + 56 + 56 = 237 units) and the star column takes
			// what remains, so on a 400-unit-wide row the name block gets 163 units.
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(47)));
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(78)));
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(56)));
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(56)));

			// 1st Column
			var headshotImage = new CachedImage
			{
				Style = FindResource("PlayerImage") as Style,
				BackgroundColor = Colors.Transparent,
				ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
			};
			Grid.SetRow(headshotImage, 0);
			Grid.SetColumn(headshotImage, 0);
			// The source binds per item; if the image fails to load, the error placeholder set
			// above is shown instead.
			headshotImage.SetBinding(CachedImage.SourceProperty, new Binding("HeadshotImageUrl"));
			rowGrid.Children.Add(headshotImage);

			// 2nd Column
			var nameGrid = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				Margin = new Thickness(0, 0, 5, 0)
			};
			Grid.SetRow(nameGrid, 0);
			Grid.SetColumn(nameGrid, 1);
			nameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
			nameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(16)));

			var nameLabel = new Label();
			Grid.SetRow(nameLabel, 0);
			Grid.SetColumn(nameLabel, 0);
			Grid.SetColumnSpan(nameLabel, 4);
			nameLabel.SetBinding(Label.TextProperty, new Binding("FirstInitialAndLastName"));
			nameLabel.Style = FindResource("PlayerCardLink") as Style;

			var playerCardTap = new TapGestureRecognizer();
			// The row's binding context is the player item, so the command is looked up on the
			// nearest ancestor whose context is the page view model; the "." parameter hands that
			// same player item to the command.
			playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty,
				new Binding("ShowPlayerCardCommand",
					source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext,
						typeof(TradeCreationOtherTeamAssetsPageViewModel))));
			playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			nameLabel.GestureRecognizers.Add(playerCardTap);
			nameGrid.Children.Add(nameLabel);

			var positionTeamStack = new HorizontalStackLayout
			{
				Spacing = 0,
				HorizontalOptions = LayoutOptions.Fill
			};
			// No column is set, so the stack sits in column 0 of nameGrid under the name label.
			Grid.SetRow(positionTeamStack, 1);

			var positionLabel = new Label
			{
				Margin = new Thickness(0, 0, 3, 0)
			};
			positionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
			// The style comes from the item rather than a resource key, so each player's position
			// colour can differ.
			positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("PositionColorStyle"));
			positionTeamStack.Children.Add(positionLabel);

			var teamLabel = new Label();
			teamLabel.SetBinding(Label.TextProperty, new Binding("NFLTeam"));
			teamLabel.Style = FindResource("PlayerTeam") as Style;
			positionTeamStack.Children.Add(teamLabel);

			nameGrid.Children.Add(positionTeamStack);
			rowGrid.Children.Add(nameGrid);

			// 3rd Column
			var opponentGrid = new Grid
			{
				RowSpacing = 0
			};
			Grid.SetRow(opponentGrid, 0);
			Grid.SetColumn(opponentGrid, 2);
			opponentGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
			opponentGrid.RowDefinitions.Add(new RowDefinition(new GridLength(16)));

			var opponentLabel = new Label();
			Grid.SetRow(opponentLabel, 0);
			opponentLabel.SetBinding(Label.TextProperty, new Binding("NextGameOpponent"));
			opponentLabel.Style = FindResource("TableOpponent") as Style;
			opponentGrid.Children.Add(opponentLabel);

			var kickoffLabel = new Label();
			Grid.SetRow(kickoffLabel, 1);
			kickoffLabel.SetBinding(Label.TextProperty, new Binding("NextGameKickoff"));
			kickoffLabel.Style = FindResource("TableOppDate") as Style;
			opponentGrid.Children.Add(kickoffLabel);

			rowGrid.Children.Add(opponentGrid);

			// 4th Column
			var avgPointsLabel = new Label();
			Grid.SetRow(avgPointsLabel, 0);
			Grid.SetColumn(avgPointsLabel, 3);
			avgPointsLabel.SetBinding(Label.TextProperty, new Binding("AvgFantasyPoints"));
			avgPointsLabel.Style = FindResource("TableData") as Style;
			rowGrid.Children.Add(avgPointsLabel);

			// 5th Column
			var addPlayerButton = new Button();
			Grid.SetRow(addPlayerButton, 0);
			Grid.SetColumn(addPlayerButton, 4);
			// This follows the same ancestor lookup as the name tap, so adding to the offer runs
			// on the page view model with this row's player.
			addPlayerButton.SetBinding(Button.CommandProperty,
				new Binding("AddPlayerToTradeOfferCommand",
					source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext,
						typeof(TradeCreationOtherTeamAssetsPageViewModel))));
			addPlayerButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			// Label and style are item properties, which lets the button's look change per player.
			addPlayerButton.SetBinding(Button.TextProperty, new Binding("AddPlayerToTradeOfferButtonLabel"));
			addPlayerButton.SetBinding(VisualElement.StyleProperty, new Binding("AddPlayerToTradeOfferButtonStyle"));
			rowGrid.Children.Add(addPlayerButton);

			var rowSeparator = new Border();
			Grid.SetRow(rowSeparator, 1);
			Grid.SetColumn(rowSeparator, 0);
			Grid.SetColumnSpan(rowSeparator, 5);
			rowSeparator.Style = FindResource("TableRowSeparator") as Style;
			// A locally set value takes precedence over a style setter, so this colour wins over
			// any background the separator style defines.
			rowSeparator.BackgroundColor = Color.FromArgb("#F2F4FB");
			rowGrid.Children.Add(rowSeparator);

			return rowGrid;
		}

		/// <summary>
		/// Returns null when there is no running application or the key is absent; callers use "as
		/// Style", so a missing resource leaves the control unstyled instead of throwing.
		/// </summary>
		private static object? FindResource(string key) =>
			Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? value : null;
	}
}

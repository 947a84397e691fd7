/*
 * Builds one player row for a list template entirely in code. The root grid has four columns
 * (photo, name and position, next opponent, average points) over a 41-unit content row and a
 * 1-unit separator row. Each label binds to a property of the row's item. Styles are looked up
 * through FindStyle, which checks the page's own resources before the application's. Tapping the
 * name runs a command on the enclosing page view model and passes it the row's item.
 */
using FFImageLoading.Maui;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TradeCreationConfirmPage : ContentPage
{
	private sealed partial class TappablePlayerRowTemplate
	{
		/// <summary>
		/// Page whose resources FindStyle checks first; set it before LoadDataTemplate runs,
		/// otherwise only application resources are searched.
		/// </summary>
		internal TradeCreationConfirmPage root;

		/// <summary>
		/// Returns a new control tree on each call, so every row gets its own elements and bindings
		/// to its own item.
		/// </summary>
		internal object LoadDataTemplate()
		{
			Grid playerPhotoGrid = new Grid()
			{
				ColumnDefinitions = new ColumnDefinitionCollection()
				{
					new ColumnDefinition(47),
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(78),
					new ColumnDefinition(56)
				},
				RowDefinitions = new RowDefinitionCollection()
				{
					new RowDefinition(41),
					new RowDefinition(1),
				},
				RowSpacing = 1,
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.Fill
			};

			// If the headshot URL fails to load, the bundled anonymous image is shown instead.
			CachedImage cachedImage = new()
			{
				Style = FindStyle("PlayerImage"),
				BackgroundColor = Colors.Transparent,
				ErrorPlaceholder = new Microsoft.Maui.Controls.ImageSourceConverter().ConvertFromInvariantString("anonymous_player.png") as ImageSource
			};
			cachedImage.SetBinding(CachedImage.SourceProperty, new Binding("HeadshotImageUrl"));
			Grid.SetRow(cachedImage, 0);
			Grid.SetColumn(cachedImage, 0);
			playerPhotoGrid.Children.Add(cachedImage);

			// Nested grid in column 1 stacks the tappable name (row 0, 20 units) above position
			// and team (row 1, 16 units), matching the opponent grid's row heights so the columns
			// line up.
			Grid playerInfoGrid = new Grid()
			{
				RowDefinitions = new RowDefinitionCollection()
				{
					new RowDefinition(20),
					new RowDefinition(16),
				},
				ColumnDefinitions = new ColumnDefinitionCollection()
				{
					new ColumnDefinition(GridLength.Auto),
					new ColumnDefinition(GridLength.Auto),
				},
				RowSpacing = 0,
				ColumnSpacing = 0,
				Margin = new Thickness(0, 0, 5, 0)
			};
			Grid.SetRow(playerInfoGrid, 0);
			Grid.SetColumn(playerInfoGrid, 1);

			// Player name label
			Label playerNameLabel = new()
			{
				Style = FindStyle("PlayerCardLink")
			};
			playerNameLabel.SetBinding(Label.TextProperty, new Binding("FirstInitialAndLastName"));
			Grid.SetRow(playerNameLabel, 0);
			Grid.SetColumn(playerNameLabel, 0);
			Grid.SetColumnSpan(playerNameLabel, 4);

			// Tap event --> show player's card so user can trade pick someone else
			TapGestureRecognizer playerNameTapped = new TapGestureRecognizer();
			// The command lives on the page view model, not on the row item, so the binding climbs
			// to the nearest ancestor whose BindingContext is a TradeCreationConfirmPageViewModel.
			playerNameTapped.SetBinding(
				TapGestureRecognizer.CommandProperty,
				new Binding(
					"ShowPlayerCardCommand",
					source: new RelativeBindingSource(
						RelativeBindingSourceMode.FindAncestorBindingContext,
						typeof(TradeCreationConfirmPageViewModel))));
			// Binding "." passes the row's whole item as the parameter, telling the command which
			// player's card to show.
			playerNameTapped.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			playerNameLabel.GestureRecognizers.Add(playerNameTapped);
			playerInfoGrid.Children.Add(playerNameLabel);

			// Player info stack layout
			HorizontalStackLayout playerInfoStackLayout = new HorizontalStackLayout
			{
				Spacing = 0,
				HorizontalOptions = LayoutOptions.Fill
			};
			// No column is set, so it stays in column 0 beneath the name.
			Grid.SetRow(playerInfoStackLayout, 1);

			// Player position label
			Label playerPositionLabel = new()
			{
				Margin = new Thickness(0, 0, 4, 0)
			};
			playerPositionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
			// Style is bound per item rather than fixed, so each position can take its own look.
			playerPositionLabel.SetBinding(VisualElement.StyleProperty, new Binding("PositionColorStyle"));
			playerInfoStackLayout.Children.Add(playerPositionLabel);

			// Player team label
			Label playerTeamLabel = new()
			{
				Style = FindStyle("PlayerTeam")
			};
			playerTeamLabel.SetBinding(Label.TextProperty, new Binding("NFLTeam"));
			playerInfoStackLayout.Children.Add(playerTeamLabel);
			playerInfoGrid.Children.Add(playerInfoStackLayout);

			playerPhotoGrid.Children.Add(playerInfoGrid);

			// No columns are defined, so both labels fill the width of root column 2 (78 units).
			Grid playerOpponentGrid = new Grid()
			{
				RowDefinitions = new RowDefinitionCollection()
				{
					new RowDefinition(20),
					new RowDefinition(16),
				},
				RowSpacing = 0
			};
			Grid.SetRow(playerOpponentGrid, 0);
			Grid.SetColumn(playerOpponentGrid, 2);

			// Opponent label
			Label opponentLabel = new()
			{
				Style = FindStyle("TableOpponent")
			};
			opponentLabel.SetBinding(Label.TextProperty, new Binding("NextGameOpponent"));
			Grid.SetRow(opponentLabel, 0);
			playerOpponentGrid.Children.Add(opponentLabel);

			// Opponent date label
			Label opponentDateLabel = new()
			{
				Style = FindStyle("TableOppDate")
			};
			opponentDateLabel.SetBinding(Label.TextProperty, new Binding("NextGameKickoff"));
			Grid.SetRow(opponentDateLabel, 1);
			playerOpponentGrid.Children.Add(opponentDateLabel);
			playerPhotoGrid.Children.Add(playerOpponentGrid);

			// PPG Label
			Label avgPointsLabel = new()
			{
				Style = FindStyle("TableData")
			};
			avgPointsLabel.SetBinding(Label.TextProperty, new Binding("AvgFantasyPoints"));
			Grid.SetRow(avgPointsLabel, 0);
			Grid.SetColumn(avgPointsLabel, 3);
			playerPhotoGrid.Children.Add(avgPointsLabel);

			// Row separator
			Border headerRowSeparator = new Border
			{
				Style = FindStyle("TableRowSeparator")
			};
			Grid.SetRow(headerRowSeparator, 1);
			Grid.SetColumn(headerRowSeparator, 0);
			Grid.SetColumnSpan(headerRowSeparator, 4);
			playerPhotoGrid.Children.Add(headerRowSeparator);

			return playerPhotoGrid;
		}

		private Style FindStyle(string key)
		{
			// Page-level resources take priority, letting the page override an application style
			// of the same key.
			if (root is VisualElement rootElement && rootElement.Resources.TryGetValue(key, out var localValue))
			{
				return localValue as Style;
			}

			// The ResourceDictionary indexer throws if the key is missing, and the "as" cast
			// yields null when the resource is not a Style.
			return Application.Current.Resources[key] as Style;
		}
	}
}

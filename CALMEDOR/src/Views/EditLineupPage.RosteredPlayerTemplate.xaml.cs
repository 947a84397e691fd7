/*
 * Builds in code the row template for a rostered player in the lineup editor. Each row is a grid
 * whose first row holds a move button with a lock image over it, the headshot, name and injury
 * status above position and team, the next game's opponent and kickoff, and projected points. A
 * one-unit second row holds a separator. Most controls bind to the row's RosteredPlayerViewModel,
 * while the move and player-card commands bind through the page element found by name. Styles
 * resolve through FindStyle.
 */
using FFImageLoading.Forms;
using CALMEDOR.Extensions;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditLineupPage : ContentPage
	{
		private DataTemplate CreateRosteredPlayerTemplate()
		{
			// The factory runs for each row the list creates, so every row gets its own control
			// instances.
			return new DataTemplate(() =>
			{
				// Looks up the page element by its XAML name so that command bindings can use it
				// as their source. Each row's own binding context is the player item, so the page
				// view model's commands are only reachable through that element's BindingContext.
				var pageReference = FindByName("CALMEDOREditLineupPage");

				var grid = new Grid
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Start
				};
				// The 41-unit row holds all content and the 1-unit row holds only the separator.
				grid.RowDefinitions.Add(new RowDefinition { Height = 41 });
				grid.RowDefinitions.Add(new RowDefinition { Height = 1 });
				// Five columns: move/lock, headshot, name block (takes the remaining width), next
				// game, and projection.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 41 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 47 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 84 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 42 });

				var moveButton = new Button
				{
					Style = FindStyle("LineupMoveFLEXButton"),
					Text = "BN",
					HeightRequest = 39,
					WidthRequest = 39,
					Margin = new Thickness(0)
				};
				// The binding resolves the command on the page's view model rather than on the
				// player item.
				moveButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: pageReference));
				// "." passes the row's own view model, so the command receives the player being
				// moved.
				moveButton.SetBinding(Button.CommandParameterProperty, ".");
				// When ShowMoveButton is false the button is disabled, but it is still laid out in
				// its cell.
				moveButton.SetBinding(VisualElement.IsEnabledProperty, nameof(RosteredPlayerViewModel.ShowMoveButton));
				Grid.SetRow(moveButton, 0);
				Grid.SetColumn(moveButton, 0);
				grid.Children.Add(moveButton);

				// Shares cell (0,0) with the move button and is added after it, so when shown it
				// draws on top of the button.
				var lockedImage = new Image
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					Margin = new Thickness(9),
					Source = "trade_reject.png"
				};
				lockedImage.SetBinding(VisualElement.IsVisibleProperty, nameof(RosteredPlayerViewModel.ShowLockedImage));
				Grid.SetRow(lockedImage, 0);
				Grid.SetColumn(lockedImage, 0);
				grid.Children.Add(lockedImage);

				// If the headshot URL fails to load, anonymous.png is shown instead.
				var headshot = new CachedImage
				{
					Style = FindStyle("PlayerImage"),
					BackgroundColor = Color.Transparent,
					ErrorPlaceholder = "anonymous.png"
				};
				headshot.SetBinding(CachedImage.SourceProperty, nameof(RosteredPlayerViewModel.HeadshotImageUrl));
				Grid.SetRow(headshot, 0);
				Grid.SetColumn(headshot, 1);
				grid.Children.Add(headshot);

				var playerGrid = new Grid
				{
					RowSpacing = 0,
					ColumnSpacing = 0,
					Margin = new Thickness(0, 0, 5, 0)
				};
				playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				playerGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
				playerGrid.RowDefinitions.Add(new RowDefinition { Height = 16 });
				Grid.SetRow(playerGrid, 0);
				Grid.SetColumn(playerGrid, 2);

				var nameStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetRow(nameStack, 0);
				Grid.SetColumnSpan(nameStack, 4);

				var nameLabel = new Label
				{
					Style = FindStyle("PlayerCardLink"),
					HorizontalOptions = LayoutOptions.Start
				};
				nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.FirstInitialAndLastName));
				Grid.SetRow(nameLabel, 0);
				Grid.SetColumn(nameLabel, 0);
				Grid.SetColumnSpan(nameLabel, 4);
				var playerCardTap = new TapGestureRecognizer();
				// Tapping the name runs the page's PlayerCardCommand with this row's player as the
				// parameter.
				playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: pageReference));
				playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				nameLabel.GestureRecognizers.Add(playerCardTap);
				nameStack.Children.Add(nameLabel);

				var injuryLabel = new Label
				{
					TextColor = Color.Red,
					FontSize = 12,
					Margin = new Thickness(2, 3, 0, 0),
					HorizontalOptions = LayoutOptions.Start
				};
				injuryLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.InjuryStatus));
				nameStack.Children.Add(injuryLabel);
				playerGrid.Children.Add(nameStack);

				var positionLabel = new Label();
				positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.Position));
				// Binding Style per row lets the position label's look depend on each player's
				// PositionColorStyle.
				positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerViewModel.PositionColorStyle));
				Grid.SetRow(positionLabel, 1);
				Grid.SetColumn(positionLabel, 0);
				playerGrid.Children.Add(positionLabel);

				var teamLabel = new Label
				{
					Style = FindStyle("PlayerTeam"),
					Margin = new Thickness(4, 0, 0, 0)
				};
				teamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NFLTeam));
				Grid.SetRow(teamLabel, 1);
				Grid.SetColumn(teamLabel, 1);
				playerGrid.Children.Add(teamLabel);
				grid.Children.Add(playerGrid);

				var gameGrid = new Grid
				{
					RowSpacing = 0
				};
				gameGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
				gameGrid.RowDefinitions.Add(new RowDefinition { Height = 16 });
				Grid.SetRow(gameGrid, 0);
				Grid.SetColumn(gameGrid, 3);

				var opponentLabel = new Label
				{
					Style = FindStyle("TableOpponent"),
					Margin = new Thickness(0, 1, 0, 0)
				};
				opponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NextGameOpponent));
				Grid.SetRow(opponentLabel, 0);
				gameGrid.Children.Add(opponentLabel);

				var kickoffLabel = new Label
				{
					Style = FindStyle("TableOppDate")
				};
				kickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NextGameKickoff));
				Grid.SetRow(kickoffLabel, 1);
				gameGrid.Children.Add(kickoffLabel);
				grid.Children.Add(gameGrid);

				var projectedLabel = new Label
				{
					Style = FindStyle("PlayerTeam")
				};
				projectedLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.ProjectedFantasyPointsLabel));
				Grid.SetRow(projectedLabel, 0);
				Grid.SetColumn(projectedLabel, 4);
				grid.Children.Add(projectedLabel);

				var separator = new Frame
				{
					Style = FindStyle("TableRowSeparator")
				};
				Grid.SetRow(separator, 1);
				Grid.SetColumn(separator, 0);
				// Spanning all five columns draws the separator across the whole row width.
				Grid.SetColumnSpan(separator, 5);
				grid.Children.Add(separator);

				return grid;
			});
		}

		/// <summary>
		/// Looks in the page's own Resources first and falls back to the application resources. If
		/// the key is missing from both, the Application.Current.Resources indexer throws. If the
		/// stored value is not a Style, the cast throws.
		/// </summary>
		private Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return (Style)value;
			return (Style)Application.Current.Resources[key];
		}
	}
}

/*
 * Builds one roster row for the lineup page in code. The row is a two-row grid: the top row holds
 * a slot button, the player's headshot, a name, injury, position and team block, the next game,
 * and a move button or padlock, with a thin separator below. Player fields bind by path to the
 * row's own binding context. The tap and move commands instead bind up the visual tree to the
 * enclosing EditLineupPage's binding context, and pass the row item itself as their parameter.
 * Most styles are dynamic resource keys, so they resolve from resource dictionaries visible to the
 * page.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
	public partial class EditLineupPage : ContentPage
	{
		private sealed partial class RosterRowTemplate
		{
			/// <summary>
			/// Each call builds a new tree of controls, so no two rows share a view instance.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var rowGrid = new Grid
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Start
				};
				// Row 0 is 41 tall, which fits the 39-unit slot button. Row 1 is 1 tall and holds
				// only the separator.
				rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
				rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
				// The columns are slot 41, headshot 47, player info taking the leftover width,
				// game 84, and move or lock 56. On a 360-wide row with the default column spacing
				// of 6, the player column gets 360 - 228 - 24 = 108.
				rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
				rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
				rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
				rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

				var slotButton = new Button();
				Grid.SetRow(slotButton, 0);
				Grid.SetColumn(slotButton, 0);
				slotButton.SetDynamicResource(VisualElement.StyleProperty, "LineupMoveFLEXButton");
				// The slot label is the fixed text "BN" and has no command binding here, so
				// tapping it runs nothing from this template.
				slotButton.Text = "BN";
				slotButton.HeightRequest = 39;
				slotButton.WidthRequest = 39;
				slotButton.Margin = new Thickness(0, 0, 0, 0);
				rowGrid.Children.Add(slotButton);

				var headshot = new CachedImage();
				Grid.SetRow(headshot, 0);
				Grid.SetColumn(headshot, 1);
				headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
				headshot.SetDynamicResource(VisualElement.StyleProperty, "PlayerImage");
				headshot.BackgroundColor = Color.Transparent;
				// If the headshot URL fails to load, the bundled placeholder image is shown
				// instead.
				headshot.ErrorPlaceholder = "anonymous.png";
				rowGrid.Children.Add(headshot);

				// The nested grid has zero spacing, so its 20 and 16 rows stack to 36 and fit
				// inside the 41-unit outer row.
				var playerGrid = new Grid
				{
					RowSpacing = 0,
					ColumnSpacing = 0,
					Margin = new Thickness(0, 0, 5, 0)
				};
				Grid.SetRow(playerGrid, 0);
				Grid.SetColumn(playerGrid, 2);
				playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
				playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

				var nameStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetRow(nameStack, 0);
				Grid.SetColumnSpan(nameStack, 4);

				var nameLabel = new Label();
				Grid.SetRow(nameLabel, 0);
				Grid.SetColumn(nameLabel, 0);
				Grid.SetColumnSpan(nameLabel, 4);
				nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
				nameLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerCardLink");
				nameLabel.HorizontalOptions = LayoutOptions.Start;

				var playerCardTap = new TapGestureRecognizer();
				// The row's binding context is the player item, so the command is looked up on the
				// nearest EditLineupPage ancestor's binding context. The "." path then hands the
				// tapped item to the command.
				playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(EditLineupPage))));
				playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				nameLabel.GestureRecognizers.Add(playerCardTap);
				nameStack.Children.Add(nameLabel);

				var injuryLabel = new Label();
				injuryLabel.SetBinding(Label.TextProperty, "InjuryStatus");
				injuryLabel.TextColor = Color.Red;
				injuryLabel.FontSize = 12;
				injuryLabel.Margin = new Thickness(2, 3, 0, 0);
				injuryLabel.HorizontalOptions = LayoutOptions.Start;
				nameStack.Children.Add(injuryLabel);
				playerGrid.Children.Add(nameStack);

				var positionLabel = new Label();
				Grid.SetRow(positionLabel, 1);
				Grid.SetColumn(positionLabel, 0);
				positionLabel.SetBinding(Label.TextProperty, "Position");
				// The style comes from the item rather than a resource key, so each row can colour
				// its position differently.
				positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
				playerGrid.Children.Add(positionLabel);

				var teamLabel = new Label();
				Grid.SetRow(teamLabel, 1);
				Grid.SetColumn(teamLabel, 1);
				teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
				teamLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerTeam");
				teamLabel.Margin = new Thickness(4, 0, 0, 0);
				playerGrid.Children.Add(teamLabel);
				rowGrid.Children.Add(playerGrid);

				// The game block stacks the opponent above the kickoff in rows of 20 and 16,
				// matching the player block's heights so the two lines align.
				var gameGrid = new Grid
				{
					RowSpacing = 0
				};
				Grid.SetRow(gameGrid, 0);
				Grid.SetColumn(gameGrid, 3);
				gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
				gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

				var opponentLabel = new Label();
				Grid.SetRow(opponentLabel, 0);
				opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
				opponentLabel.SetDynamicResource(VisualElement.StyleProperty, "TableOpponent");
				opponentLabel.Margin = new Thickness(0, 1, 0, 0);
				gameGrid.Children.Add(opponentLabel);

				var kickoffLabel = new Label();
				Grid.SetRow(kickoffLabel, 1);
				kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
				kickoffLabel.SetDynamicResource(VisualElement.StyleProperty, "TableOppDate");
				gameGrid.Children.Add(kickoffLabel);
				rowGrid.Children.Add(gameGrid);

				var moveButton = new Button();
				Grid.SetRow(moveButton, 0);
				Grid.SetColumn(moveButton, 4);
				moveButton.SetBinding(Button.TextProperty, "MoveButtonLabel");
				// The move button and the padlock share column 4, and only their visibility
				// bindings decide which one shows. If both flags are true, they overlap.
				moveButton.SetBinding(VisualElement.IsVisibleProperty, "ShowMoveButton");
				moveButton.SetDynamicResource(VisualElement.StyleProperty, "SetLineupMoveButton");
				moveButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(EditLineupPage))));
				moveButton.SetBinding(Button.CommandParameterProperty, ".");
				rowGrid.Children.Add(moveButton);

				var lockedImage = new Image();
				Grid.SetRow(lockedImage, 0);
				Grid.SetColumn(lockedImage, 4);
				lockedImage.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");
				// A margin of 9 on each side shrinks the padlock's area to 38 by 23 inside the
				// 56-by-41 cell.
				lockedImage.Margin = new Thickness(9, 9, 9, 9);
				lockedImage.Source = "padlock.png";
				rowGrid.Children.Add(lockedImage);

				var separator = new Frame();
				Grid.SetRow(separator, 1);
				Grid.SetColumn(separator, 0);
				// Spanning all five columns makes the separator run the full width of the row, in
				// the 1-unit bottom row.
				Grid.SetColumnSpan(separator, 5);
				separator.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparator");
				rowGrid.Children.Add(separator);

				return rowGrid;
			}
		}
	}
}

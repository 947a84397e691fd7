/*
 * Builds one row of a lineup-move list in code as a two-row grid. The top row holds an "IR"
 * button, the target player's headshot, name, injury, position and team, the next-game opponent
 * and kickoff, an open-slot caption and an action button. The bottom row holds a thin separator.
 * Display values bind to the row's own binding context. The two commands bind through a relative
 * source that finds the enclosing EditLineupMovePlayerPage and reads its BindingContext. The
 * player-detail views and the open-slot caption share columns 1–3, and the flags ShowPlayerDetails
 * and ShowOpenSlotDetails decide which of them is visible.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Runtime.CompilerServices;
namespace CALMEDOR.Views {
	public partial class EditLineupMovePlayerPage : global::Xamarin.Forms.ContentPage {
		private sealed partial class IRSlotActionRowTemplate {
			/// <summary>
			/// Each call builds a new, separate tree of views and returns its root grid, so rows
			/// never share view instances.
			/// </summary>
			internal object LoadDataTemplate() {
				// The row's BindingContext is the list item, so commands on the page's view model
				// can't be reached from it directly; FindAncestor walks up the visual tree to the
				// nearest EditLineupMovePlayerPage so that the "BindingContext.…" paths resolve
				// against the page.
				var pageSource = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(EditLineupMovePlayerPage));

				var grid = new Grid {
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Start,
				};
				// Row 0 (41 units) holds all content; row 1 is one unit high and carries only the
				// separator.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
				// The columns are the IR button (41), headshot (47), details (star), game info
				// (84) and action button (60); the fixed widths total 232, so on a 375-unit row
				// the details column gets 143 before spacing.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

				// The 39x39 button sits inside the 41-unit cell, and no command is bound to it
				// here.
				var irButton = new Button {
					Text = "IR",
					HeightRequest = 39d,
					WidthRequest = 39d,
					Margin = new Thickness(0d, 0d, 0d, 0d),
				};
				Grid.SetRow(irButton, 0);
				Grid.SetColumn(irButton, 0);
				irButton.SetDynamicResource(VisualElement.StyleProperty, "LineupMoveFLEXButton");
				grid.Children.Add(irButton);

				// ErrorPlaceholder is shown in place of the headshot when the bound URL fails to
				// load.
				var headshot = new global::FFImageLoading.Forms.CachedImage {
					BackgroundColor = Color.Transparent,
					ErrorPlaceholder = (ImageSource)new global::FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("anonymous.png"),
				};
				Grid.SetRow(headshot, 0);
				Grid.SetColumn(headshot, 1);
				// The headshot, the details grid and the game grid all hang on ShowPlayerDetails,
				// so they appear and disappear together.
				headshot.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
				headshot.SetBinding(global::FFImageLoading.Forms.CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
				headshot.SetDynamicResource(VisualElement.StyleProperty, "PlayerImage");
				grid.Children.Add(headshot);

				var detailsGrid = new Grid {
					RowSpacing = 0d,
					ColumnSpacing = 0d,
					Margin = new Thickness(0d, 0d, 5d, 0d),
				};
				Grid.SetRow(detailsGrid, 0);
				Grid.SetColumn(detailsGrid, 2);
				detailsGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
				detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
				detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

				var nameStack = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					Spacing = 0d,
					HorizontalOptions = LayoutOptions.FillAndExpand,
				};
				Grid.SetRow(nameStack, 0);
				// Only the row is set and no column is given, so the name stack starts at column 0
				// of the details grid.
				Grid.SetColumnSpan(nameStack, 4);

				var nameLabel = new Label {
					HorizontalOptions = LayoutOptions.Start,
				};
				Grid.SetRow(nameLabel, 0);
				Grid.SetColumn(nameLabel, 0);
				Grid.SetColumnSpan(nameLabel, 4);
				nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");
				nameLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerCardLink");
				var playerCardTap = new TapGestureRecognizer();
				// Tapping the name runs the page's PlayerCardCommand with the TargetPlayer object
				// as its parameter, not the whole row item.
				playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: pageSource));
				playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
				nameLabel.GestureRecognizers.Add(playerCardTap);
				nameStack.Children.Add(nameLabel);

				var injuryLabel = new Label {
					TextColor = Color.Red,
					FontSize = 12d,
					Margin = new Thickness(2d, 3d, 0d, 0d),
					HorizontalOptions = LayoutOptions.Start,
				};
				injuryLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");
				nameStack.Children.Add(injuryLabel);
				detailsGrid.Children.Add(nameStack);

				var positionLabel = new Label();
				Grid.SetRow(positionLabel, 1);
				Grid.SetColumn(positionLabel, 0);
				positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
				// The Style is bound from the player rather than taken from a dynamic resource, so
				// each player object supplies its own position style.
				positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
				detailsGrid.Children.Add(positionLabel);

				var teamLabel = new Label();
				Grid.SetRow(teamLabel, 1);
				Grid.SetColumn(teamLabel, 1);
				teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
				teamLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerTeam");
				detailsGrid.Children.Add(teamLabel);
				grid.Children.Add(detailsGrid);

				var gameGrid = new Grid {
					RowSpacing = 0d,
				};
				Grid.SetRow(gameGrid, 0);
				Grid.SetColumn(gameGrid, 3);
				gameGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
				gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
				gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

				var opponentLabel = new Label {
					Margin = new Thickness(0d, 1d, 0d, 0d),
				};
				Grid.SetRow(opponentLabel, 0);
				opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
				opponentLabel.SetDynamicResource(VisualElement.StyleProperty, "TableOpponent");
				gameGrid.Children.Add(opponentLabel);

				var kickoffLabel = new Label();
				Grid.SetRow(kickoffLabel, 1);
				kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
				kickoffLabel.SetDynamicResource(VisualElement.StyleProperty, "TableOppDate");
				gameGrid.Children.Add(kickoffLabel);
				grid.Children.Add(gameGrid);

				var openSlotLabel = new Label {
					HorizontalOptions = LayoutOptions.Start,
					Padding = new Thickness(5d, 0d, 0d, 0d),
				};
				// The caption covers columns 1–3, the same cells as the headshot, details and game
				// info, and relies on its own visibility flag to show in their place.
				Grid.SetRow(openSlotLabel, 0);
				Grid.SetColumn(openSlotLabel, 1);
				Grid.SetColumnSpan(openSlotLabel, 3);
				openSlotLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOpenSlotDetails");
				openSlotLabel.SetBinding(Label.TextProperty, "MoveToOpenSlotLabel");
				openSlotLabel.SetDynamicResource(VisualElement.StyleProperty, "TableHeader");
				grid.Children.Add(openSlotLabel);

				var actionButton = new Button();
				Grid.SetRow(actionButton, 0);
				Grid.SetColumn(actionButton, 4);
				actionButton.SetBinding(Button.TextProperty, "ActionButtonLabel");
				actionButton.SetDynamicResource(VisualElement.StyleProperty, "SetLineupMoveButton");
				// The command parameter "." passes the whole row item, so the page's command
				// receives the row and not just its player.
				actionButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteLineupActionCommand", source: pageSource));
				actionButton.SetBinding(Button.CommandParameterProperty, ".");
				grid.Children.Add(actionButton);

				// A value set locally outranks style setters, so this color holds even if
				// TableRowSeparator sets a background of its own.
				var separator = new Frame {
					BackgroundColor = new Color(0.9490196108818054, 0.95686274766922, 0.9843137264251709, 1d),
				};
				Grid.SetRow(separator, 1);
				Grid.SetColumn(separator, 0);
				// Spanning all five columns draws the one-unit separator across the full row
				// width.
				Grid.SetColumnSpan(separator, 5);
				separator.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparator");
				grid.Children.Add(separator);

				return grid;
			}
		}
	}
}

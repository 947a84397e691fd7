/*
 * Builds in code one row of a lineup table for a rostered player, as a grid with two rows and
 * twelve fixed-width columns. The first row holds the controls and the second holds a thin
 * separator. Data bindings on the controls read the binding context the row inherits, which is the
 * player item. Move and player-card commands bind through the page, so they resolve against the
 * page's BindingContext and get the row's item as their parameter. Helpers build the repeated move
 * buttons, tap recognizers and data labels, and FindStyle looks up named styles first in the
 * page's resources, then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CachedImage = FFImageLoading.Forms.CachedImage;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SetLineupPage : ContentPage
	{
		public SetLineupPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns a new grid that is not yet attached to anything. Nothing here sets its
		/// BindingContext, so its relative bindings only take effect once the row is placed where
		/// it inherits one.
		/// </summary>
		private View CreateRosteredPlayerRow()
		{
			var row = new Grid
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.Start
			};
			// Row 0 is 41 high to fit the 39-pixel slot button, and row 1 is the 1-pixel separator
			// line.
			row.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
			row.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
			// Twelve fixed widths add up to 627, and the Add calls below fill column indices 0 to
			// 11 in this order.
			foreach (var width in new double[] { 41, 47, 100, 84, 36, 42, 40, 36, 62, 45, 42, 52 })
			{
				row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width) });
			}

			var slotButton = new Button
			{
				HeightRequest = 39,
				WidthRequest = 39,
				Margin = new Thickness(0, 0, 0, 0)
			};
			slotButton.SetBinding(VisualElement.StyleProperty, "PositionSlotButtonStyle");
			// Because the source is the page, the path reads MovePlayerCommand from the page's
			// BindingContext rather than from the player item, and "." then passes the player item
			// itself as the parameter.
			slotButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
			slotButton.SetBinding(Button.CommandParameterProperty, ".");
			row.Children.Add(slotButton, 0, 0);

			var benchLabel = new Label();
			benchLabel.SetBinding(Label.TextProperty, "BenchPositionLabel");
			benchLabel.SetBinding(VisualElement.StyleProperty, "LineupMoveButtonTextStyle");
			benchLabel.GestureRecognizers.Add(CreateTap("BindingContext.MovePlayerCommand"));
			// The bench label shares cell 0,0 with the slot button. The five views added to that
			// cell overlap, and each one added later is drawn above the ones before it.
			row.Children.Add(benchLabel, 0, 0);

			// Both arrows follow the same visibility flag. Their swapped top and bottom margins
			// (4/26 against 26/4) put the up arrow in the upper part of the 41-high cell and the
			// down arrow in the lower part.
			row.Children.Add(CreateMoveImageButton("ShowMoveButton", new Thickness(16, 4, 16, 26), "MoveIconUp.png"), 0, 0);
			row.Children.Add(CreateMoveImageButton("ShowMoveButton", new Thickness(16, 26, 16, 4), "MoveIconDown.png"), 0, 0);
			row.Children.Add(CreateMoveImageButton("ShowLockedImage", new Thickness(15, 23, 15, 7), "padlock.png"), 0, 0);

			var headshot = new CachedImage
			{
				Style = FindStyle("PlayerImage"),
				BackgroundColor = Color.Transparent,
				ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
			};
			headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
			row.Children.Add(headshot, 1, 0);

			var playerGrid = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				Margin = new Thickness(0, 0, 5, 0)
			};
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

			var nameLabel = new Label
			{
				FontAttributes = FontAttributes.Bold,
				Style = FindStyle("PlayerCardLink"),
				HorizontalOptions = LayoutOptions.Start
			};
			Grid.SetRow(nameLabel, 0);
			Grid.SetColumn(nameLabel, 0);
			Grid.SetColumnSpan(nameLabel, 4);
			nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
			nameLabel.GestureRecognizers.Add(CreateTap("BindingContext.PlayerCardCommand"));
			nameStack.Children.Add(nameLabel);

			var injuryLabel = new Label
			{
				TextColor = Color.Red,
				FontSize = 12,
				Margin = new Thickness(2, 3, 0, 0),
				HorizontalOptions = LayoutOptions.Start
			};
			injuryLabel.SetBinding(Label.TextProperty, "InjuryStatus");
			nameStack.Children.Add(injuryLabel);

			// Added without coordinates, so the row set on nameStack earlier (row 0) places it.
			playerGrid.Children.Add(nameStack);

			var positionLabel = new Label();
			positionLabel.SetBinding(Label.TextProperty, "Position");
			positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
			playerGrid.Children.Add(positionLabel, 0, 1);

			var teamLabel = new Label
			{
				Style = FindStyle("PlayerTeam"),
				Padding = new Thickness(4, 0, 0, 0)
			};
			teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
			playerGrid.Children.Add(teamLabel, 1, 1);

			row.Children.Add(playerGrid, 2, 0);

			var gameGrid = new Grid { RowSpacing = 0 };
			gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
			gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

			var opponentLabel = new Label
			{
				Style = FindStyle("TableOpponent"),
				Margin = new Thickness(0, 1, 0, 0)
			};
			opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
			gameGrid.Children.Add(opponentLabel, 0, 0);

			var kickoffLabel = new Label { Style = FindStyle("TableOppDate") };
			kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
			gameGrid.Children.Add(kickoffLabel, 0, 1);

			row.Children.Add(gameGrid, 3, 0);

			// Columns 4 to 11 each show one plain bound value with the shared TableData style.
			row.Children.Add(CreateTableDataLabel("ByeWeek"), 4, 0);
			row.Children.Add(CreateTableDataLabel("ProjectedFantasyPointsLabel"), 5, 0);
			row.Children.Add(CreateTableDataLabel("PositionRank"), 6, 0);
			row.Children.Add(CreateTableDataLabel("OpponentPositionRank"), 7, 0);
			row.Children.Add(CreateTableDataLabel("StartingPercentage"), 8, 0);
			row.Children.Add(CreateTableDataLabel("OwnedPercentage"), 9, 0);
			row.Children.Add(CreateTableDataLabel("AvgFP"), 10, 0);
			row.Children.Add(CreateTableDataLabel("LastWeekFP"), 11, 0);

			var separator = new BoxView { Style = FindStyle("LightDarkGray6BoxView") };
			// Row 1 spanning all 12 columns draws a full-width line under the row.
			Grid.SetRow(separator, 1);
			Grid.SetColumnSpan(separator, 12);
			row.Children.Add(separator);

			return row;
		}

		private ImageButton CreateMoveImageButton(string visiblePath, Thickness margin, string image)
		{
			var button = new ImageButton
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				Margin = margin,
				Source = ImageSource.FromFile(image),
				BackgroundColor = Color.Transparent
			};
			// Visibility is the only thing that differs between callers. The command and parameter
			// bindings are the same as the slot button's, so every move control raises the same
			// command with the same item.
			button.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
			button.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
			button.SetBinding(ImageButton.CommandParameterProperty, ".");
			return button;
		}

		private TapGestureRecognizer CreateTap(string commandPath)
		{
			var tap = new TapGestureRecognizer();
			// Using the page as the source makes commandPath relative to the page, for example
			// BindingContext.PlayerCardCommand.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
			tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
			return tap;
		}

		private Label CreateTableDataLabel(string path)
		{
			var label = new Label { Style = FindStyle("TableData") };
			label.SetBinding(Label.TextProperty, path);
			return label;
		}

		/// <summary>
		/// Returns null when the key is in neither dictionary, which leaves the control's style
		/// unset. If the page holds the key with a value that is not a Style, the method returns
		/// null without checking the application resources.
		/// </summary>
		private Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value as Style;
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as Style;
			return null;
		}
	}
}

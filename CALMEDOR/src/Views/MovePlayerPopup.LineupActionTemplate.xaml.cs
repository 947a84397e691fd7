/*
 * Builds, in code, the view tree for one row of a lineup-move list inside the popup: a slot
 * button, the target player's headshot and details, the next game, an open-slot caption and an
 * action button, with a thin separator underneath. Every data binding except the two command
 * bindings resolves against the row's own binding context, so the row only fills in once its host
 * assigns an item. The command bindings instead reach the popup's BindingContext, so the row item
 * can stay a plain data object. FindStyle supplies the named styles, checking the page's resources
 * before the application's.
 */
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    public partial class MovePlayerPopup : PopupPage
    {
        /// <summary>
        /// Each call returns a new, unbound grid, so it can serve as a per-item template factory;
        /// callers must set or inherit the row's BindingContext.
        /// </summary>
        internal View CreateLineupActionTemplate()
        {
            // Start alignment lets the grid size to its content instead of stretching to fill its
            // parent.
            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            // Row 0 holds the content at 41 units; row 1 is a one-unit strip used only by the
            // separator, which spans all five columns.
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            // Columns are 41 slot, 47 headshot, star for player details, 90 game and 60 action;
            // the fixed columns total 238, so a 320-wide row with no column spacing leaves 82 for
            // the star column.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

            var slotButton = new Button();
            Grid.SetRow(slotButton, 0);
            Grid.SetColumn(slotButton, 0);
            // Both style and text come from the row item's TargetStartingSlot, so the button's
            // look can change per slot without code here.
            slotButton.SetBinding(VisualElement.StyleProperty, "TargetStartingSlot.StartingSlotButtonStyle");
            slotButton.SetBinding(Button.TextProperty, "TargetStartingSlot.SlotLabelFormatted");
            // A 39-unit button fits inside the 41-unit cell of row 0, column 0.
            slotButton.HeightRequest = 39d;
            slotButton.WidthRequest = 39d;
            slotButton.Margin = new Thickness(0d, 0d, 0d, 0d);
            rowGrid.Children.Add(slotButton);

            var playerImage = new CachedImage();
            Grid.SetRow(playerImage, 0);
            Grid.SetColumn(playerImage, 1);
            // The headshot, player grid and game grid share the ShowPlayerDetails flag and appear
            // or hide together.
            playerImage.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
            playerImage.SetBinding(CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
            playerImage.Style = FindStyle("PlayerImage");
            playerImage.BackgroundColor = Color.Transparent;
            // Shown when the headshot URL cannot be loaded.
            playerImage.ErrorPlaceholder = "anonymous.png";
            rowGrid.Children.Add(playerImage);

            var playerGrid = new Grid();
            Grid.SetRow(playerGrid, 0);
            Grid.SetColumn(playerGrid, 2);
            playerGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
            playerGrid.RowSpacing = 0d;
            playerGrid.ColumnSpacing = 0d;
            playerGrid.Margin = new Thickness(0d, 0d, 5d, 0d);
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

            var nameLabel = new Label();
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");
            nameLabel.Style = FindStyle("PlayerCardLink");
            var playerCardTap = new TapGestureRecognizer();
            // Using source: this makes the path run through the popup's BindingContext, while the
            // parameter below still binds to the row item's TargetPlayer.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
            nameLabel.GestureRecognizers.Add(playerCardTap);
            playerGrid.Children.Add(nameLabel);

            var positionLabel = new Label();
            Grid.SetRow(positionLabel, 1);
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
            positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
            playerGrid.Children.Add(positionLabel);

            var teamLabel = new Label();
            Grid.SetRow(teamLabel, 1);
            Grid.SetColumn(teamLabel, 1);
            teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
            teamLabel.Style = FindStyle("PlayerTeam");
            playerGrid.Children.Add(teamLabel);

            rowGrid.Children.Add(playerGrid);

            var gameGrid = new Grid();
            Grid.SetRow(gameGrid, 0);
            Grid.SetColumn(gameGrid, 3);
            // Column 3 is the fixed 90-unit game column; row 0 shows the opponent, row 1 the
            // kickoff.
            gameGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
            gameGrid.RowSpacing = 0d;
            gameGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

            var opponentLabel = new Label();
            Grid.SetRow(opponentLabel, 0);
            opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
            opponentLabel.Style = FindStyle("TableOpponent");
            gameGrid.Children.Add(opponentLabel);

            var kickoffLabel = new Label();
            Grid.SetRow(kickoffLabel, 1);
            kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
            kickoffLabel.Style = FindStyle("TableOppDate");
            gameGrid.Children.Add(kickoffLabel);

            rowGrid.Children.Add(gameGrid);

            // Covers columns 1 to 3, the same cells as the headshot, player and game grids, but is
            // toggled by its own ShowOpenSlotDetails flag.
            var openSlotLabel = new Label();
            Grid.SetRow(openSlotLabel, 0);
            Grid.SetColumn(openSlotLabel, 1);
            Grid.SetColumnSpan(openSlotLabel, 3);
            openSlotLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOpenSlotDetails");
            openSlotLabel.SetBinding(Label.TextProperty, "MoveToOpenSlotLabel");
            openSlotLabel.Style = FindStyle("TableHeader");
            openSlotLabel.HorizontalOptions = LayoutOptions.Start;
            openSlotLabel.Padding = new Thickness(5d, 0d, 0d, 0d);
            rowGrid.Children.Add(openSlotLabel);

            var actionButton = new Button();
            Grid.SetRow(actionButton, 0);
            Grid.SetColumn(actionButton, 4);
            actionButton.SetBinding(Button.TextProperty, "ActionButtonLabel");
            actionButton.Style = FindStyle("SetLineupMoveButton");
            // Same popup-level binding as the name tap; the "." parameter hands the whole row item
            // to the command so it knows which row was pressed.
            actionButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteLineupActionCommand", source: this));
            actionButton.SetBinding(Button.CommandParameterProperty, ".");
            rowGrid.Children.Add(actionButton);

            // Spans all five columns in the one-unit row 1 to draw a line under the row.
            var separator = new Frame();
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 5);
            separator.Style = FindStyle("TableRowSeparator");
            rowGrid.Children.Add(separator);

            return rowGrid;
        }

        /// <summary>
        /// Looks in the page's Resources first, so a page-level style with the same key wins over
        /// the application-wide one.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            // The key must exist in one of the two dictionaries and hold a Style; otherwise the
            // indexer or the cast throws.
            return (Style)Application.Current.Resources[key];
        }
    }
}

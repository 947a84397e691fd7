/*
 * Builds in code the row for one starting lineup slot, and shows the lock confirmation popup on
 * the page's first appearance. CreateStartingLineupSlotView lays out a two-row, twelve-column
 * grid. Its cells bind to the slot's own binding context, mostly through the Player path, while
 * the move and player-card commands bind to the page's BindingContext through source: this. Small
 * helpers build the overlaid move and padlock image buttons and the plain statistics cells. Every
 * named style is resolved through GetResourceStyle, which checks page resources before the
 * application's.
 */
using FFImageLoading.Forms;
using CALMEDOR.ViewModels;
using CALMEDOR.Views.Popups;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class SetLineupPage : ContentPage
    {
        public SetLineupPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // A count of zero marks the first appearance for this view model; the count is set to
            // 1 right after the push, so the popup shows once.
            if (((RosteredPlayersPageViewModel)BindingContext).NumberOfPageLoads == 0)
            {
                // The popup shares the page's view model, so its bindings resolve against the same
                // object.
                ConfirmLockingLineupPopup popup = new ConfirmLockingLineupPopup();
                popup.BindingContext = BindingContext;
                // PushAsync is not awaited, so the load count is updated before the popup has
                // finished appearing.
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
                ((RosteredPlayersPageViewModel)BindingContext).NumberOfPageLoads = 1;
            }
        }

        // Row layout of one starting lineup slot (bound to a StartingLineupSlotViewModel).
        private Grid CreateStartingLineupSlotView()
        {
            Grid slotGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            // Row 0 holds the slot contents at a height of 41; the 1-unit row 1 holds only the
            // separator added at the end.
            slotGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            slotGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            // There are twelve fixed widths, one per cell: column 0 is the slot control, 1 the
            // headshot, 2 the name block, 3 the next game, and 4 through 11 the statistics labels.
            foreach (double width in new double[] { 41, 47, 100, 84, 36, 42, 40, 36, 62, 45, 42, 52 })
            {
                slotGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width) });
            }

            Button moveButton = new Button
            {
                HeightRequest = 40,
                CornerRadius = 20,
                WidthRequest = 40,
                Margin = new Thickness(0, 0, 0, 0)
            };
            moveButton.SetBinding(VisualElement.StyleProperty, "StartingSlotButtonStyle");
            // With source: this, the command is read from the page's view model, while the
            // CommandParameter below resolves against the slot's context and passes its Player.
            moveButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
            moveButton.SetBinding(Button.CommandParameterProperty, "Player");
            slotGrid.Children.Add(moveButton, 0, 0);

            Label slotLabel = new Label();
            slotLabel.SetBinding(Label.TextProperty, "SlotLabelFormatted");
            slotLabel.SetBinding(VisualElement.StyleProperty, "LineupMoveButtonTextStyle");
            TapGestureRecognizer slotLabelTap = new TapGestureRecognizer();
            slotLabelTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
            slotLabelTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Player");
            slotLabel.GestureRecognizers.Add(slotLabelTap);
            // Column 0 stacks the button, this label and three image buttons in the same cell, and
            // later children are drawn above earlier ones.
            slotGrid.Children.Add(slotLabel, 0, 0);

            // Both arrow buttons share the ShowMoveButton visibility and differ only in margin:
            // the up icon sits near the top edge (bottom margin 26), and the down icon mirrors it
            // near the bottom.
            slotGrid.Children.Add(CreateSlotImageButton("ShowMoveButton", new Thickness(16, 4, 16, 26), "MoveIconUp.png"), 0, 0);
            slotGrid.Children.Add(CreateSlotImageButton("ShowMoveButton", new Thickness(16, 26, 16, 4), "MoveIconDown.png"), 0, 0);
            // The padlock fills the same cell and fires the same move command, and it is visible
            // only while ShowLockedImage is true.
            slotGrid.Children.Add(CreateSlotImageButton("ShowLockedImage", new Thickness(15, 23, 15, 7), "padlock.png"), 0, 0);

            CachedImage headshot = new CachedImage();
            headshot.SetBinding(CachedImage.SourceProperty, "Player.HeadshotImageUrl");
            headshot.Style = GetResourceStyle("PlayerImage");
            headshot.BackgroundColor = Color.Transparent;
            // If the headshot URL fails to load, the bundled anonymous image is shown instead.
            headshot.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
            slotGrid.Children.Add(headshot, 1, 0);

            Grid playerGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(0, 0, 5, 0)
            };
            // Two auto-width columns place position and team side by side in the 16-unit second
            // row, under the 20-unit name row.
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

            StackLayout nameLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            Label nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold
            };
            nameLabel.SetBinding(Label.TextProperty, "Player.FirstInitialAndLastName");
            nameLabel.Style = GetResourceStyle("PlayerCardLink");
            nameLabel.HorizontalOptions = LayoutOptions.Start;
            TapGestureRecognizer nameTap = new TapGestureRecognizer();
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Player");
            nameLabel.GestureRecognizers.Add(nameTap);
            nameLayout.Children.Add(nameLabel);

            Label injuryLabel = new Label
            {
                TextColor = Color.Red,
                FontSize = 12,
                Margin = new Thickness(2, 3, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            injuryLabel.SetBinding(Label.TextProperty, "Player.InjuryStatus");
            nameLayout.Children.Add(injuryLabel);

            playerGrid.Children.Add(nameLayout, 0, 4, 0, 1);

            Label positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "Player.Position");
            // The style itself is bound, so each player's position supplies its own color style.
            positionLabel.SetBinding(VisualElement.StyleProperty, "Player.PositionColorStyle");
            playerGrid.Children.Add(positionLabel, 0, 1);

            Label teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "Player.NFLTeam");
            teamLabel.Style = GetResourceStyle("PlayerTeam");
            teamLabel.Padding = new Thickness(4, 0, 0, 0);
            playerGrid.Children.Add(teamLabel, 1, 1);

            slotGrid.Children.Add(playerGrid, 2, 0);

            Grid gameGrid = new Grid
            {
                RowSpacing = 0
            };
            gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            gameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

            Label opponentLabel = new Label();
            opponentLabel.SetBinding(Label.TextProperty, "Player.NextGameOpponent");
            opponentLabel.Style = GetResourceStyle("TableOpponent");
            opponentLabel.Margin = new Thickness(0, 1, 0, 0);
            gameGrid.Children.Add(opponentLabel, 0, 0);

            Label kickoffLabel = new Label();
            kickoffLabel.SetBinding(Label.TextProperty, "Player.NextGameKickoff");
            kickoffLabel.Style = GetResourceStyle("TableOppDate");
            gameGrid.Children.Add(kickoffLabel, 0, 1);

            slotGrid.Children.Add(gameGrid, 3, 0);

            // Columns 4 to 11 all get the same TableData style through CreateTableDataLabel.
            slotGrid.Children.Add(CreateTableDataLabel("Player.ByeWeek"), 4, 0);
            slotGrid.Children.Add(CreateTableDataLabel("Player.ProjectedFantasyPointsLabel"), 5, 0);
            slotGrid.Children.Add(CreateTableDataLabel("Player.PositionRank"), 6, 0);
            slotGrid.Children.Add(CreateTableDataLabel("Player.OpponentPositionRank"), 7, 0);
            slotGrid.Children.Add(CreateTableDataLabel("Player.StartingPercentage"), 8, 0);
            slotGrid.Children.Add(CreateTableDataLabel("Player.OwnedPercentage"), 9, 0);
            slotGrid.Children.Add(CreateTableDataLabel("Player.AvgFP"), 10, 0);
            slotGrid.Children.Add(CreateTableDataLabel("Player.LastWeekFP"), 11, 0);

            Frame separator = new Frame();
            separator.Style = GetResourceStyle("TableRowSeparator");
            // The separator spans all twelve columns (0 up to 12) in row 1, so it runs under the
            // whole slot.
            slotGrid.Children.Add(separator, 0, 12, 1, 2);

            return slotGrid;
        }

        /// <summary>
        /// Builds one overlaid image button for the slot cell. Its visibility path binds against
        /// the slot context, while its command comes from the page's view model like the other move
        /// controls.
        /// </summary>
        private ImageButton CreateSlotImageButton(string visibilityPath, Thickness margin, string imageFile)
        {
            ImageButton imageButton = new ImageButton();
            imageButton.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            imageButton.VerticalOptions = LayoutOptions.Center;
            imageButton.HorizontalOptions = LayoutOptions.Center;
            imageButton.Margin = margin;
            imageButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
            imageButton.SetBinding(ImageButton.CommandParameterProperty, "Player");
            imageButton.Source = ImageSource.FromFile(imageFile);
            imageButton.BackgroundColor = Color.Transparent;
            return imageButton;
        }

        private Label CreateTableDataLabel(string path)
        {
            Label label = new Label();
            label.SetBinding(Label.TextProperty, path);
            label.Style = GetResourceStyle("TableData");
            return label;
        }

        /// <summary>
        /// Looks up the key in the page's Resources first and falls back to the application's. A
        /// key missing from both makes the application indexer throw, and a value that is not a
        /// Style fails the cast.
        /// </summary>
        private Style GetResourceStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (Style)value;
            }
            return (Style)Application.Current.Resources[key];
        }
    }
}

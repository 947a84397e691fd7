/*
 * Builds in code the row template for a lineup list. Each row is a five-column grid holding a
 * position button, a player headshot, name/position/team labels or an "Empty" label, projected
 * points, and an action column, with a separator frame underneath. Text, image, style and
 * visibility bindings resolve against the row's own item (SlotLabel, Player and the Show… flags).
 * The three commands bind through the page itself (source: this), so taps reach the page's
 * BindingContext rather than the row item. Styles come from FindStyle, which looks in page
 * resources before application resources.
 */
namespace CALMEDOR.Views
{
    using FFImageLoading.Forms;
    using CALMEDOR.ViewModels;
    using Rg.Plugins.Popup.Abstractions;
    using Rg.Plugins.Popup.Pages;
    using Rg.Plugins.Popup.Services;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Humanizer;
    using CALMEDOR.Shared;
    using MvvmHelpers;
    using Syncfusion.SfAutoComplete.XForms;
    using CALMEDOR.Shared.Models;
    using System.Data.SqlTypes;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyGameSetLineupPage : ContentPage
    {
        public WeeklyGameSetLineupPage()
        {
            // FindStyle reads the page Resources filled in from the XAML, so this must run before
            // any template is built.
            InitializeComponent();
        }

        /// <summary>
        /// Looks in the page's own dictionary first, then falls back to the application dictionary.
        /// A key found in neither fails in the application indexer instead of returning null, and a
        /// resource that is not a Style fails the cast.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        private DataTemplate CreateLineupSlotTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets its own
            // controls and its own FindStyle lookups.
            return new DataTemplate(() =>
            {
                var slotGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    RowSpacing = 1
                };
                // One fixed 51-unit row. The star column takes whatever width is left: on a
                // 360-unit row with the default column spacing of 6 (four gaps, 24), it gets 360 -
                // 51 - 47 - 46 - 36 - 24 = 156.
                slotGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(51) });
                slotGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(51) });
                slotGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
                slotGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                slotGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46) });
                slotGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(36) });

                // Position slot button
                var slotButton = new Button
                {
                    Margin = new Thickness(3, 6, 4, 1),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    CornerRadius = 22
                };
                Grid.SetColumn(slotButton, 0);
                // The style is bound per item, so the slot's data decides how its button looks.
                slotButton.SetBinding(VisualElement.StyleProperty, "PositionSlotButtonStyle");
                slotButton.SetBinding(Button.TextProperty, "SlotLabel");
                slotGrid.Children.Add(slotButton);

                // Player headshot
                var headshotImage = new CachedImage();
                Grid.SetColumn(headshotImage, 1);
                // ErrorPlaceholder replaces the headshot when the bound URL fails to load.
                headshotImage.SetBinding(CachedImage.SourceProperty, "Player.HeadshotImageUrl");
                headshotImage.Style = FindStyle("PlayerImage");
                headshotImage.BackgroundColor = Color.Transparent;
                headshotImage.ErrorPlaceholder = "anonymous_player.png";
                slotGrid.Children.Add(headshotImage);

                // Player name, position and team
                var playerInfoGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                Grid.SetColumn(playerInfoGrid, 2);
                // This grid shares column 2 with the empty-slot label. The item's ShowPlayerInfo
                // and ShowEmptySlotLabel flags decide which one is visible.
                playerInfoGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerInfo");
                playerInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                playerInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var playerNameLabel = new Label();
                Grid.SetRow(playerNameLabel, 0);
                Grid.SetColumn(playerNameLabel, 0);
                Grid.SetColumnSpan(playerNameLabel, 4);
                playerNameLabel.SetBinding(Label.TextProperty, "Player.FirstInitialAndLastName");
                playerNameLabel.Style = FindStyle("PlayerCardLink");
                var playerCardTap = new TapGestureRecognizer();
                // Because the source is the page, this path reads PlayerCardCommand from the
                // page's BindingContext. The parameter still comes from the row, which passes its
                // Player.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Player");
                playerNameLabel.GestureRecognizers.Add(playerCardTap);
                playerInfoGrid.Children.Add(playerNameLabel);

                var positionLabel = new Label();
                Grid.SetRow(positionLabel, 1);
                Grid.SetColumn(positionLabel, 0);
                positionLabel.SetBinding(Label.TextProperty, "Player.PositionLabel");
                // Position colour comes from the player's bound style, so each position can be
                // tinted differently.
                positionLabel.SetBinding(VisualElement.StyleProperty, "Player.PositionColorStyle");
                playerInfoGrid.Children.Add(positionLabel);

                var teamLabel = new Label();
                Grid.SetRow(teamLabel, 1);
                Grid.SetColumn(teamLabel, 1);
                teamLabel.SetBinding(Label.TextProperty, "Player.NFLTeamLabel");
                teamLabel.Style = FindStyle("PlayerTeam");
                playerInfoGrid.Children.Add(teamLabel);

                slotGrid.Children.Add(playerInfoGrid);

                // Empty slot
                var emptySlotLabel = new Label();
                Grid.SetColumn(emptySlotLabel, 2);
                // The "Empty" text is fixed here; only its visibility depends on the item.
                emptySlotLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowEmptySlotLabel");
                emptySlotLabel.Text = "Empty";
                emptySlotLabel.Style = FindStyle("GrayLabel");
                emptySlotLabel.FontSize = 13;
                emptySlotLabel.VerticalOptions = LayoutOptions.Center;
                slotGrid.Children.Add(emptySlotLabel);

                // Projected points
                var projectedPointsLabel = new Label();
                Grid.SetColumn(projectedPointsLabel, 3);
                // Points use the same ShowPlayerInfo flag as the info grid, so they appear and
                // disappear together.
                projectedPointsLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerInfo");
                projectedPointsLabel.SetBinding(Label.TextProperty, "Player.ProjectedFantasyPoints");
                projectedPointsLabel.Style = FindStyle("TableData");
                slotGrid.Children.Add(projectedPointsLabel);

                // Locked slot
                var lockedImage = new Image();
                // Column 4 holds three overlapping controls: padlock, add and delete, each with
                // its own flag. If more than one flag is true, they overlap, and children added
                // later draw on top.
                Grid.SetColumn(lockedImage, 4);
                lockedImage.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");
                lockedImage.Source = "padlock.png";
                lockedImage.VerticalOptions = LayoutOptions.Center;
                lockedImage.HorizontalOptions = LayoutOptions.Center;
                lockedImage.Margin = new Thickness(8, 8, 8, 8);
                slotGrid.Children.Add(lockedImage);

                // Add player
                var addButton = new ImageButton();
                Grid.SetColumn(addButton, 4);
                addButton.SetBinding(VisualElement.IsVisibleProperty, "ShowAddButton");
                addButton.Source = "icon_add.png";
                addButton.BackgroundColor = Color.Transparent;
                addButton.Margin = new Thickness(2, 2, 2, 2);
                addButton.VerticalOptions = LayoutOptions.Center;
                addButton.HorizontalOptions = LayoutOptions.Center;
                // Bound through the page, like the player-card tap, so the command comes from the
                // page's BindingContext.
                addButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.AddPlayerCommand", source: this));
                // "." passes the whole slot item, since an empty slot has no player to pass.
                // Delete, by contrast, passes the slot's Player.
                addButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                slotGrid.Children.Add(addButton);

                // Remove player
                var deleteButton = new ImageButton();
                Grid.SetColumn(deleteButton, 4);
                deleteButton.SetBinding(VisualElement.IsVisibleProperty, "ShowDeleteButton");
                deleteButton.Source = "icon_delete.png";
                deleteButton.BackgroundColor = Color.Transparent;
                deleteButton.Margin = new Thickness(2, 2, 2, 2);
                deleteButton.VerticalOptions = LayoutOptions.Center;
                deleteButton.HorizontalOptions = LayoutOptions.Center;
                deleteButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.DeletePlayerCommand", source: this));
                deleteButton.SetBinding(ImageButton.CommandParameterProperty, "Player");
                slotGrid.Children.Add(deleteButton);

                // Wrapping the grid in a StackLayout puts the separator below every row.
                var slotLayout = new StackLayout();
                slotLayout.Children.Add(slotGrid);

                var separator = new Frame
                {
                    Style = FindStyle("TableRowSeparatorDark")
                };
                slotLayout.Children.Add(separator);

                // The layout becomes the cell's View; the returned DataTemplate produces one such
                // ViewCell per list item.
                return new ViewCell { View = slotLayout };
            });
        }
    }

}

/*
 * Shows a popup with a transparent backdrop whose binding context is a LineupViewModel built from
 * the page's own Navigation. Tapping the backdrop removes the popup through the popup navigation
 * stack. The page also builds, in code, a row template for lineup moves. Each row binds its labels
 * and visibility to the row item, while its tap and button commands come from the page's view
 * model. Every style in the template is fetched through FindStyle, which tries page resources
 * before application resources.
 */
using System;
using FFImageLoading.Forms;
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovePlayerPopup : PopupPage
    {
        public MovePlayerPopup()
        {
            // Generated XAML setup has to run first so that elements declared in XAML, such as
            // TabletPopup, exist before the constructor changes them.
            InitializeComponent();

            this.BackgroundColor = CALMEDORTheme.DefaultTransparencyBackgroundColor;
            // Row commands in the template bind through the page's BindingContext, so this view
            // model is what handles player-card taps and lineup actions.
            BindingContext = new LineupViewModel(Navigation);

            // The popup hides any navigation bar and back button, so the backdrop tap is the
            // closing path shown in this code.
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

            NavigationPage navigationPage = new NavigationPage(new ActionChoiceRosterPage());
            // Moves the popup content 200 units above the position its layout gives it, without
            // changing its layout size.
            TabletPopup.TranslationY = -200;
        }

        /// <summary>
        /// When the user taps anywhere outside of the popup, send them back to the Action Choice page
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            // Close_Popup is async void and is not awaited, so this method returns while the pop
            // animation is still running.
            Close_Popup();
            // Returning false tells the popup base class not to run its own background close, so
            // the popup is removed only once, by Close_Popup.
            return false;
        }

        /// <summary>
        /// Close this popup
        /// </summary>
        private async void Close_Popup()
        {
            // Passing true animates the removal of the topmost popup.
            await Navigation.PopPopupAsync(true);

        }

        /// <summary>
        /// Row template for a single lineup move of the target player
        /// </summary>
        private DataTemplate CreateLineupActionTemplate()
        {
            // The factory runs once for each row the list creates, so every row gets its own
            // controls and bindings.
            return new DataTemplate(() =>
            {
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start
                };
                // Row 0 holds the 41-unit content and row 1 holds a 1-unit separator. The fixed
                // columns take 41 + 47 + 84 + 60 = 232 units, and the star column for the player
                // name gets whatever width remains after that and the column spacing.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

                // Slot button
                var slotButton = new Button
                {
                    Style = FindStyle("LineupMoveFLEXButton"),
                    Text = "IR",
                    HeightRequest = 39,
                    WidthRequest = 39,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                // The slot button has fixed text and no binding, so every row shows the same label
                // in column 0.
                Grid.SetRow(slotButton, 0);
                Grid.SetColumn(slotButton, 0);
                rowGrid.Children.Add(slotButton);

                // Player headshot
                var headshotImage = new CachedImage();
                Grid.SetRow(headshotImage, 0);
                Grid.SetColumn(headshotImage, 1);
                // The headshot, the player grid and the next-game grid all hide when the row
                // item's ShowPlayerDetails is false.
                headshotImage.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
                headshotImage.SetBinding(CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
                headshotImage.Style = FindStyle("PlayerImage");
                headshotImage.BackgroundColor = Color.Transparent;
                // When the headshot URL fails to load, the image falls back to the bundled
                // anonymous.png.
                headshotImage.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                rowGrid.Children.Add(headshotImage);

                // Player name, position and team
                var playerGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                Grid.SetRow(playerGrid, 0);
                Grid.SetColumn(playerGrid, 2);
                playerGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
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
                // Setting source to the page makes the path resolve against the page and not the
                // row item. The command therefore comes from the page's view model, while the
                // parameter is the row's TargetPlayer.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
                nameLabel.GestureRecognizers.Add(playerCardTap);
                playerGrid.Children.Add(nameLabel);

                var positionLabel = new Label();
                Grid.SetRow(positionLabel, 1);
                Grid.SetColumn(positionLabel, 0);
                positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
                // The position label gets its style from a bound property of the player, so its
                // look can change per player. Every other label in the template uses a fixed
                // resource style.
                positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
                playerGrid.Children.Add(positionLabel);

                var teamLabel = new Label();
                Grid.SetRow(teamLabel, 1);
                Grid.SetColumn(teamLabel, 1);
                teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
                teamLabel.Style = FindStyle("PlayerTeam");
                playerGrid.Children.Add(teamLabel);

                rowGrid.Children.Add(playerGrid);

                // Next game
                var nextGameGrid = new Grid
                {
                    RowSpacing = 0
                };
                Grid.SetRow(nextGameGrid, 0);
                Grid.SetColumn(nextGameGrid, 3);
                nextGameGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
                nextGameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                nextGameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var opponentLabel = new Label();
                Grid.SetRow(opponentLabel, 0);
                opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
                opponentLabel.Style = FindStyle("TableOpponent");
                nextGameGrid.Children.Add(opponentLabel);

                var kickoffLabel = new Label();
                Grid.SetRow(kickoffLabel, 1);
                kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
                kickoffLabel.Style = FindStyle("TableOppDate");
                nextGameGrid.Children.Add(kickoffLabel);

                rowGrid.Children.Add(nextGameGrid);

                // Open slot
                var openSlotLabel = new Label();
                // This label covers columns 1 to 3, the same cells as the headshot, player and
                // next-game blocks. Which content shows depends on ShowPlayerDetails and
                // ShowOpenSlotDetails on the row item.
                Grid.SetRow(openSlotLabel, 0);
                Grid.SetColumn(openSlotLabel, 1);
                Grid.SetColumnSpan(openSlotLabel, 3);
                openSlotLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOpenSlotDetails");
                openSlotLabel.SetBinding(Label.TextProperty, "MoveToOpenSlotLabel");
                openSlotLabel.Style = FindStyle("TableHeader");
                openSlotLabel.HorizontalOptions = LayoutOptions.Start;
                openSlotLabel.Padding = new Thickness(5, 0, 0, 0);
                rowGrid.Children.Add(openSlotLabel);

                // Action button
                var actionButton = new Button();
                Grid.SetRow(actionButton, 0);
                Grid.SetColumn(actionButton, 4);
                actionButton.SetBinding(Button.TextProperty, "ActionButtonLabel");
                actionButton.Style = FindStyle("SetLineupMoveButton");
                actionButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteLineupActionCommand", source: this));
                // The "." path passes the whole row item as the parameter, not just its player.
                actionButton.SetBinding(Button.CommandParameterProperty, ".");
                rowGrid.Children.Add(actionButton);

                // Row separator
                var separator = new Frame();
                // The separator sits in the 1-unit row and spans all five columns, drawing a line
                // under each row.
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 5);
                separator.Style = FindStyle("TableRowSeparator");
                rowGrid.Children.Add(separator);

                return rowGrid;
            });
        }

        /// <summary>
        /// Looks up a style in the page resources, then in the application resources
        /// </summary>
        private Style FindStyle(string key)
        {
            // Page resources are searched first, so a page-level style overrides an application
            // style with the same key. A value that is not a Style becomes null through the as
            // cast.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value as Style;
            // This reuses the out variable from the first lookup. When the key is in neither
            // dictionary, the caller gets null and that control keeps no style from this key.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}

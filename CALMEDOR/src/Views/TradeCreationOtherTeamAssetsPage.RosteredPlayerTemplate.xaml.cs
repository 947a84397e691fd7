/*
 * Builds, in code rather than XAML, the row template for a rostered player on the other team's
 * assets page. Each row is a 41-unit content row over a 1-unit separator, split into headshot,
 * name with position and team, next game, average points and an add button. Labels bind to the
 * row's own item. The tap and button commands bind through the page's BindingContext, so a single
 * view-model command receives each row's item as its parameter. Styles come from GetStyle, which
 * looks in the page's resources before the application's.
 */
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationOtherTeamAssetsPage : ContentPage
    {
        private DataTemplate CreateRosteredPlayerTemplate()
        {
            // The factory lambda runs for each row the list realizes, so every row gets its own
            // fresh set of controls and no control is shared between rows.
            return new DataTemplate(() =>
            {
                // Of the five columns, four have fixed widths (47, 78, 40 and 56, totalling 221).
                // The star column for the player text takes whatever width is left.
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 1,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 41 },
                        new RowDefinition { Height = 1 }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 47 },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = 78 },
                        new ColumnDefinition { Width = 40 },
                        new ColumnDefinition { Width = 56 }
                    }
                };

                // If HeadshotImageUrl fails to load, the cached image shows anonymous.png instead.
                var headshot = new CachedImage
                {
                    Style = GetStyle("PlayerImage"),
                    BackgroundColor = Color.Transparent,
                    ErrorPlaceholder = "anonymous.png"
                };
                headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
                rowGrid.Children.Add(headshot, 0, 0);

                var playerGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 20 },
                        new RowDefinition { Height = 16 }
                    }
                };

                var nameLabel = new Label { Style = GetStyle("PlayerCardLink") };
                nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
                var playerCardTap = new TapGestureRecognizer();
                // The binding source is the page itself, so the command path resolves against the
                // page's view model rather than the row's item. The "." parameter hands the row's
                // item to that command.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(playerCardTap);
                playerGrid.Children.Add(nameLabel, 0, 0);
                Grid.SetColumnSpan(nameLabel, 4);

                var positionLabel = new Label { Margin = new Thickness(0, 0, 4, 0) };
                positionLabel.SetBinding(Label.TextProperty, "Position");
                // The style comes from the item, so each position's colour is chosen per player,
                // not fixed in the template.
                positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
                playerGrid.Children.Add(positionLabel, 0, 1);

                var teamLabel = new Label { Style = GetStyle("PlayerTeam") };
                teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
                playerGrid.Children.Add(teamLabel, 1, 1);

                rowGrid.Children.Add(playerGrid, 1, 0);

                var nextGameGrid = new Grid
                {
                    RowSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 20 },
                        new RowDefinition { Height = 16 }
                    }
                };

                var opponentLabel = new Label { Style = GetStyle("TableOpponent") };
                opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
                nextGameGrid.Children.Add(opponentLabel, 0, 0);

                var kickoffLabel = new Label { Style = GetStyle("TableOppDate") };
                kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
                nextGameGrid.Children.Add(kickoffLabel, 0, 1);

                rowGrid.Children.Add(nextGameGrid, 2, 0);

                var pointsLabel = new Label { Style = GetStyle("TableData") };
                pointsLabel.SetBinding(Label.TextProperty, "AvgFantasyPoints");
                rowGrid.Children.Add(pointsLabel, 3, 0);

                var addButton = new Button();
                // This follows the same pattern as the name tap: the command and its row-item
                // parameter come from the page. The button's text and style come from the item, so
                // each row's button can reflect that player's own state.
                addButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddPlayerToTradeOfferCommand", source: this));
                addButton.SetBinding(Button.CommandParameterProperty, ".");
                addButton.SetBinding(Button.TextProperty, "AddPlayerToTradeOfferButtonLabel");
                addButton.SetBinding(VisualElement.StyleProperty, "AddPlayerToTradeOfferButtonStyle");
                rowGrid.Children.Add(addButton, 4, 0);

                var separator = new Frame
                {
                    Style = GetStyle("TableRowSeparator"),
                    BackgroundColor = Color.FromHex("#F2F4FB")
                };
                rowGrid.Children.Add(separator, 0, 1);
                // The separator sits in the 1-unit second row and spans all five columns, which
                // draws a full-width line under each player.
                Grid.SetColumnSpan(separator, 5);

                return rowGrid;
            });
        }

        /// <summary>
        /// Looks in the page's Resources first, then falls back to Application.Current.Resources.
        /// The cast assumes the stored value is a Style.
        /// </summary>
        private Style GetStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}

/*
 * Builds in code the row template for each rostered player in the trade confirmation list. Each
 * row is a grid with four columns: a headshot, a block with name, position and team, the next
 * game's opponent and kickoff, and average fantasy points. A one-unit separator row sits beneath
 * them. The labels bind to RosteredPlayerForTradeViewModel properties, so each row's binding
 * context is expected to be that type. Every style is found through FindStyle, and tapping the
 * name sends the row's item to the page's PlayerCardCommand.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;
using FFImageLoading.Forms;

namespace CALMEDOR.Views
{
    public partial class TradeCreationConfirmPage : ContentPage
    {
        private DataTemplate CreateRosteredPlayerTemplate()
        {
            // The factory runs each time the list makes a row, so each row gets its own new views.
            return new DataTemplate(() =>
            {
                // Row 0 is 41 high for content and row 1 is 1 high for the separator. Columns are
                // 47 for the headshot, a star column for the player block that takes the remaining
                // width, 78 for the next game and 40 for average points.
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
                        new ColumnDefinition { Width = 40 }
                    }
                };

                var headshot = new CachedImage
                {
                    Style = FindStyle("PlayerImage"),
                    BackgroundColor = Color.Transparent,
                    ErrorPlaceholder = "anonymous.png"
                };
                headshot.SetBinding(CachedImage.SourceProperty, nameof(RosteredPlayerForTradeViewModel.HeadshotImageUrl));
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

                var nameLabel = new Label { Style = FindStyle("PlayerCardLink") };
                nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.FirstInitialAndLastName));
                var playerCardTap = new TapGestureRecognizer();
                // The source is the page, so the path reaches the page's BindingContext and the
                // command comes from the page's view model rather than from the row item.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                // The "." path binds the parameter to the row's own binding context, so the
                // command gets the tapped player item.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(playerCardTap);
                Grid.SetColumnSpan(nameLabel, 4);
                playerGrid.Children.Add(nameLabel, 0, 0);

                var positionLabel = new Label { Margin = new Thickness(0, 0, 4, 0) };
                positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.Position));
                // Binding the style as well as the text lets each player's position get its own
                // color style.
                positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerForTradeViewModel.PositionColorStyle));
                playerGrid.Children.Add(positionLabel, 0, 1);

                var teamLabel = new Label { Style = FindStyle("PlayerTeam") };
                teamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NFLTeam));
                playerGrid.Children.Add(teamLabel, 1, 1);

                rowGrid.Children.Add(playerGrid, 1, 0);

                // No column definitions are given, so this is a single column, and its row heights
                // of 20 and 16 match the player block's.
                var nextGameGrid = new Grid
                {
                    RowSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 20 },
                        new RowDefinition { Height = 16 }
                    }
                };

                var opponentLabel = new Label { Style = FindStyle("TableOpponent") };
                opponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameOpponent));
                Grid.SetRow(opponentLabel, 0);
                nextGameGrid.Children.Add(opponentLabel);

                var kickoffLabel = new Label { Style = FindStyle("TableOppDate") };
                kickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameKickoff));
                Grid.SetRow(kickoffLabel, 1);
                nextGameGrid.Children.Add(kickoffLabel);

                rowGrid.Children.Add(nextGameGrid, 2, 0);

                var averagePointsLabel = new Label { Style = FindStyle("TableData") };
                averagePointsLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.AvgFantasyPoints));
                rowGrid.Children.Add(averagePointsLabel, 3, 0);

                var separator = new Frame { Style = FindStyle("TableRowSeparator") };
                // Spans all four columns so the line runs under the whole row.
                Grid.SetColumnSpan(separator, 4);
                rowGrid.Children.Add(separator, 0, 1);

                return rowGrid;
            });
        }

        /// <summary>
        /// Looks in the page's resources first. If the key is missing there, it reads
        /// Application.Current.Resources by indexer, which throws when the key is absent. The cast
        /// also throws if the found value is not a Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}

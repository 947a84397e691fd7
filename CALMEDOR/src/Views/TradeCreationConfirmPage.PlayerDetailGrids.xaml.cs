/*
 * Builds the row template for the trade confirmation list: each row is a four-column grid showing
 * a player's headshot, name with position and team, next opponent with kickoff, and average
 * points, above a thin separator. Three static properties hand out newly built layout grids.
 * LoadDataTemplate's factory fills those grids with controls whose text binds to
 * RosteredPlayerForTradeViewModel members of the row's item. Tapping the name runs a command held
 * by the enclosing page's binding context and passes it the row's item.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    public partial class TradeCreationConfirmPage : ContentPage
    {
        /// <summary>
        /// Because it is expression-bodied, each access constructs a new Grid, and the template
        /// factory relies on this since one grid instance can only sit in one row. The rows are 41
        /// for content and 1 for the separator. The columns are 47 for the headshot, star for the
        /// name block, 78 for the opponent stack and 40 for average points. The converter turns
        /// "41" into an absolute GridLength and "*" into a star length that takes the remaining
        /// width.
        /// </summary>
        private static Grid ROSTERED_PLAYER_FOR_TRADE_DETAIL_HEADER_GRID => new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 1,
            RowDefinitions =
            {
                new RowDefinition { Height = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(41.ToString())) },
                new RowDefinition { Height = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(1.ToString())) }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(47.ToString())) },
                new ColumnDefinition { Width = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString("*")) },
                new ColumnDefinition { Width = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(78.ToString())) },
                new ColumnDefinition { Width = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(40.ToString())) }
            }
        };

        /// <summary>
        /// Also built anew on each access. Two Auto columns and rows of 20 and 16 hold the name
        /// above position and team, and the right margin of 5 keeps this block off the opponent
        /// column.
        /// </summary>
        private static Grid PLAYER_CARD_SELECTION_GRID_UPDATED_NOV_02_2023_2 => new Grid
        {
            Margin = new Thickness(0, 0, 5, 0),
            RowSpacing = 0,
            ColumnSpacing = 0,
            RowDefinitions =
            {
                new RowDefinition { Height = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(20.ToString())) },
                new RowDefinition { Height = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(16.ToString())) }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString("Auto")) },
                new ColumnDefinition { Width = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString("Auto")) }
            }
        };

        /// <summary>
        /// Built anew on each access, with no column definitions, so it has a single column. Its 20
        /// and 16 rows match the name block, so opponent and kickoff line up with the name and with
        /// position and team.
        /// </summary>
        private static Grid ROSTERED_PLAYER_FOR_TRADE_TABLE_STAT_STACK_HEADER_GRID => new Grid
        {
            RowSpacing = 0,
            RowDefinitions =
            {
                new RowDefinition { Height = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(20.ToString())) },
                new RowDefinition { Height = (GridLength)(new GridLengthTypeConverter().ConvertFromInvariantString(16.ToString())) }
            }
        };

        /// <summary>
        /// Builds one row of the trade creation list: headshot, name, position and team, next game, average points and a separator
        /// </summary>
        /// <returns></returns>
        public static DataTemplate LoadDataTemplate()
        {
            // The factory runs once for each row view the list creates, so each row gets its own
            // control tree. Bindings without a Source resolve against that row's item.
            return new DataTemplate(() =>
            {
                var playerHeaderGrid = ROSTERED_PLAYER_FOR_TRADE_DETAIL_HEADER_GRID;

                // If the headshot URL fails to load, the bundled anonymous.png placeholder is
                // shown instead.
                var playerImage = new FFImageLoading.Forms.CachedImage()
                {
                    BackgroundColor = Color.Transparent,
                    ErrorPlaceholder = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("anonymous.png")
                };

                playerImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, new Binding() { Path = nameof(RosteredPlayerForTradeViewModel.HeadshotImageUrl) });

                playerImage.SetValue(Grid.RowProperty, 0);
                playerImage.SetValue(Grid.ColumnProperty, 0);
                // The `as` cast leaves Style null if the resource is not a Style, whereas the
                // direct casts further down throw in that case.
                playerImage.Style = Application.Current.Resources["PlayerImage"] as Style;
                playerHeaderGrid.Children.Add(playerImage);

                var playerFirstNameLabel = new Label();
                playerFirstNameLabel.SetValue(Grid.RowProperty, 0);
                playerFirstNameLabel.SetValue(Grid.ColumnProperty, 0);
                // The span stretches the name across the inner grid's top row instead of holding
                // it to the width of the first Auto column, which is shared with the shorter
                // position label.
                playerFirstNameLabel.SetValue(Grid.ColumnSpanProperty, 4);
                playerFirstNameLabel.SetBinding(Label.TextProperty, new Binding { Path = nameof(RosteredPlayerForTradeViewModel.FirstInitialAndLastName) });
                playerFirstNameLabel.Style = Application.Current.Resources["PlayerCardLink"] as Style;

                var firstTap = new TapGestureRecognizer();
                // The row's own BindingContext is the item, so the command comes from the
                // BindingContext of the nearest TradeCreationConfirmPage ancestor. The parameter
                // path "." then hands the whole item to that command.
                firstTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Path = "BindingContext.PlayerCardCommand", Source = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(TradeCreationConfirmPage)) });
                firstTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "." });
                playerFirstNameLabel.GestureRecognizers.Add(firstTap);

                var playerPositionGrid = PLAYER_CARD_SELECTION_GRID_UPDATED_NOV_02_2023_2;
                playerPositionGrid.SetValue(Grid.RowProperty, 0);
                playerPositionGrid.SetValue(Grid.ColumnProperty, 1);
                playerPositionGrid.Children.Add(playerFirstNameLabel);

                var playerPositionLabel = new Label
                {
                    Margin = new Thickness(0,0,4,0)
                };
                playerPositionLabel.SetValue(Grid.RowProperty, 1);
                playerPositionLabel.SetValue(Grid.ColumnProperty, 0);
                playerPositionLabel.SetBinding(Label.TextProperty, new Binding { Path = nameof(RosteredPlayerForTradeViewModel.Position) });
                // Style is bound per item, so each position's colour comes from the view model
                // rather than from a fixed resource key.
                playerPositionLabel.SetBinding(Label.StyleProperty, new Binding { Path = nameof(RosteredPlayerForTradeViewModel.PositionColorStyle) });
                playerPositionGrid.Children.Add(playerPositionLabel);

                var playerTeamLabel = new Label();
                playerTeamLabel.SetValue(Grid.RowProperty, 1);
                playerTeamLabel.SetValue(Grid.ColumnProperty, 1);
                playerTeamLabel.SetBinding(Label.TextProperty, new Binding { Path = nameof(RosteredPlayerForTradeViewModel.NFLTeam) });
                playerTeamLabel.Style = Application.Current.Resources["PlayerTeam"] as Style;
                playerPositionGrid.Children.Add(playerTeamLabel);

                playerHeaderGrid.Children.Add(playerPositionGrid);

                // Placed in header column 2, with the opponent in row 0 and the kickoff in row 1
                // of this single-column stack.
                var tradeTableDataGrid = ROSTERED_PLAYER_FOR_TRADE_TABLE_STAT_STACK_HEADER_GRID;
                tradeTableDataGrid.SetValue(Grid.RowProperty, 0);
                tradeTableDataGrid.SetValue(Grid.ColumnProperty, 2);
                tradeTableDataGrid.SetValue(Grid.RowSpacingProperty, 0d);

                var tradeTableOpponentLabel = new Label();
                var tradeTableDateLabel = new Label();

                tradeTableOpponentLabel.SetValue(Grid.RowProperty, 0);
                tradeTableOpponentLabel.SetBinding(Label.TextProperty, new Binding { Path = nameof(RosteredPlayerForTradeViewModel.NextGameOpponent) });
                tradeTableOpponentLabel.Style = (Style)Application.Current.Resources["TableOpponent"];
                tradeTableDataGrid.Children.Add(tradeTableOpponentLabel);

                tradeTableDateLabel.SetValue(Grid.RowProperty, 1);
                tradeTableDateLabel.SetBinding(Label.TextProperty, new Binding { Path = nameof(RosteredPlayerForTradeViewModel.NextGameKickoff) });
                tradeTableDateLabel.Style = (Style)Application.Current.Resources["TableOppDate"];
                tradeTableDataGrid.Children.Add(tradeTableDateLabel);

                playerHeaderGrid.Children.Add(tradeTableDataGrid);

                var AvgFantasyLabel = new Label();

                AvgFantasyLabel.SetValue(Grid.RowProperty, 0);
                AvgFantasyLabel.SetValue(Grid.ColumnProperty, 3);
                // Shown in the 40-wide last column of the content row, spanning neither the
                // separator row nor other columns.
                AvgFantasyLabel.SetBinding(Label.TextProperty, new Binding { Path = nameof(RosteredPlayerForTradeViewModel.AvgFantasyPoints)});
                AvgFantasyLabel.Style = (Style)Application.Current.Resources["TableData"];
                playerHeaderGrid.Children.Add(AvgFantasyLabel);

                // The frame fills the 1-high second row across all four columns and draws the line
                // between consecutive rows.
                var bottomFrame = new Frame();
                bottomFrame.SetValue(Grid.RowProperty, 1);
                bottomFrame.SetValue(Grid.ColumnProperty, 0);
                bottomFrame.SetValue(Grid.ColumnSpanProperty, 4);
                bottomFrame.Style = Application.Current.Resources["TableRowSeparator"] as Style;
                playerHeaderGrid.Children.Add(bottomFrame);

                // The header grid is the root view of each row, with every other control nested
                // inside it.
                return playerHeaderGrid;
            });
        }
    }
}

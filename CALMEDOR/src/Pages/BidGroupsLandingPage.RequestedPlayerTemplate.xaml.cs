/*
 * Builds a row template for requested players in a bid group: each row is a one-row, four-column
 * grid of labels, each bound one-way to a preformatted string property of the row's item. The
 * factory lambda runs per realized row, so every row gets its own labels and grid.
 */
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ListView;

namespace CALMEDOR.Pages;

partial class BidGroupsLandingPage : ContentPage
{
    private static DataTemplate CreateRequestedPlayerTemplate()
    {
        // The bindings use relative paths, so they resolve against whatever item the hosting list
        // assigns as the row's binding context.
        return new DataTemplate(() =>
        {
            var bidAmountLabel = new Label();
            bidAmountLabel.SetBinding(Label.TextProperty, nameof(Communications.BidGroupRequestedPlayer.BidAmountFormattedString), BindingMode.OneWay);

            var playerNameLabel = new Label();
            playerNameLabel.SetBinding(Label.TextProperty, nameof(Communications.BidGroupRequestedPlayer.PlayerNameFormattedString), BindingMode.OneWay);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, nameof(Communications.BidGroupRequestedPlayer.PositionFormattedString), BindingMode.OneWay);

            var nflTeamLabel = new Label();
            nflTeamLabel.SetBinding(Label.TextProperty, nameof(Communications.BidGroupRequestedPlayer.NFLTeamFormattedString), BindingMode.OneWay);

            // Only the name column is star-sized, so it takes whatever width the three auto-sized
            // columns leave over.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            // The arguments are view, column, row; all four labels share row 0.
            grid.Add(bidAmountLabel, 0, 0);
            grid.Add(playerNameLabel, 1, 0);
            grid.Add(positionLabel, 2, 0);
            grid.Add(nflTeamLabel, 3, 0);
            return grid;
        });
    }
}

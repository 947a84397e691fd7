using CommunityToolkit.Maui.Extensions;
using CALMEDOR.Communications;
using CALMEDOR.Controls;
using CALMEDOR.Pages.Tables;
using CALMEDOR.Pages.TradeCreationConfirmPageTables;

namespace CALMEDOR.Pages
{
    /// <summary>
    /// Trade Confirm page
    /// </summary>
    public partial class TradeCreationConfirmPage : ContentPage
    {
        /// <summary>
        /// Creation the view model for the trade creation confirmation page.
        /// </summary>
        private TableViewModel CreateTradeCreationConfirmViewModel(int leagueYear, ProposeTradeUserControlTradeViewModel tradeViewModel, int tableIndex)
        {
            // A tableIndex of 0 is the creator's side. Any other index is shown one-based, so
            // index 1 is titled as table 2.
            TableViewModel vm = new TableViewModel();
            /// Initialize the shared table view to get started
            vm.InitializeConfirmationTable();

            /// Add the titles to the table
            vm.AddPickDescription($"The following is a confirmation of your trade.");

            /// Add the trade creator picks
            /// Modify the title depending on if the trade is for a different table
            if (tableIndex == 0)
                vm.AddPickDescription($"Your Picks");
            else
                vm.AddPickDescription($"Table {ProposeTradeViewModel.FixSuffix(tableIndex+1)} Picks");

            /// Check for no picks
            if ((tradeViewModel.PlayerAssets.Count == 0) && (tradeViewModel.DraftPicks.Count == 0))
            {
                // The empty note goes in as a player row, and only when both lists are empty.
                // Otherwise each non-empty list is added on its own.
                vm.AddPlayer("No Picks for this team.");
            }
            else
            {
                /// Add player picks
                if (tradeViewModel.PlayerAssets.Count > 0)
                    vm.AddPlayerPicks(tradeViewModel.PlayerAssets, tradeViewModel.TableName);

                /// Add draft pick picks
                if (tradeViewModel.DraftPicks.Count > 0)
                    vm.AddDraftPicks(tradeViewModel.DraftPicks, tradeViewModel.TableName);
            }

            /// Return the table for the view model
            return vm;
        }

        /// <summary>
        /// Template for a draft pick description row followed by a separator line.
        /// </summary>
        private DataTemplate CreateDraftPickDescriptionTemplate()
        {
            // The factory runs once per item, so every row gets its own grid, label and separator.
            return new DataTemplate(() =>
            {
                Grid grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Fill,
                    RowSpacing = 1,
                    Padding = new Thickness(5, 0, 0, 0)
                };
                // Fixed 41-unit text row plus a 1-unit separator row; with RowSpacing 1, each item
                // is 43 units tall.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                /// Description of the draft pick
                Label label = new Label
                {
                    Style = FindStyle("TableData"),
                    HorizontalOptions = LayoutOptions.Start
                };
                // This binding needs each item to be a DraftPickForTradeViewModel. nameof keeps
                // the path in step if the property is renamed.
                label.SetBinding(Label.TextProperty, nameof(DraftPickForTradeViewModel.DraftPickDescription));
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                grid.Children.Add(label);

                /// Separator below the row
                Border separator = new Border
                {
                    Style = FindStyle("TableRowSeparator")
                };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                grid.Children.Add(separator);

                return grid;
            });
        }

        /// <summary>
        /// Looks up a style in the page resources, then in the application resources.
        /// </summary>
        private Style FindStyle(string key)
        {
            // Page resources are searched first, so a page-level style with the same key overrides
            // the application one. A key that holds something other than a Style yields null.
            if (Resources.TryGetValue(key, out object value)
                || (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value)))
                return value as Style;
            return null;
        }
    }
}

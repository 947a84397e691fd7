using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;

namespace CALMEDOR.Pages;

/// <summary>
/// Represents the page for adding a player to a bid group, inheriting from <see cref="ContentPage"/>.
/// </summary>
public partial class BidGroupsAddPlayerPage : ContentPage
{
    /// <summary>
    /// Binds the free agent list to the view model's filtered player pool.
    /// </summary>
    private void BindPlayerPool()
    {
        // The typed lambda resolves against the list view's BindingContext at runtime, so that
        // context must be a BidGroupsAddPlayerPageViewModel; any other type leaves ItemsSource
        // unset.
        FreeAgentListView.SetBinding(
            SfListView.ItemsSourceProperty,
            static (BidGroupsAddPlayerPageViewModel viewModel) => viewModel.FilteredPlayerPoolCollection);
    }

    /// <summary>
    /// Binds a column header to the view model's sort command.
    /// </summary>
    /// <param name="header">The column header that sorts the player pool.</param>
    private static void BindSortCommand(Button header)
    {
        // Every header bound here shares one command, so telling columns apart must come from
        // elsewhere.
        header.SetBinding(
            Button.CommandProperty,
            static (BidGroupsAddPlayerPageViewModel viewModel) => viewModel.SortByColumnCommand);
    }
}

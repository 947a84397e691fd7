/*
 * Shows a for-sale record on a page with no navigation bar, bound to a view model built from the
 * record and league. Picking a rostered player adds the seasons count to its display text, opens a
 * modal historical stats view fed by the view model, then clears the list selection so the same
 * row can be picked again.
 */
using CommunityToolkit.Maui.Views;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CALMEDOR.Views;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
    public DynastyForSalePage(DynastyForSaleRecord record, LeagueMinimum fantasyLeague)
    {
        try
        {
            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();

            BindingContext = new DynastyForSaleViewModel(record, fantasyLeague);
        }
        catch (Exception e)
        {
        }
    }

    private async void lstvwRosteredPlayerId_SelectionChanged(object sender, Syncfusion.Maui.ListView.ItemSelectionChangedEventArgs e)
    {
        DynastyForSaleMobile_RosteredPlayer rosteredPlayer = e.AddedItems.FirstOrDefault() as DynastyForSaleMobile_RosteredPlayer;

        if (rosteredPlayer != null)
        {
            // This rewrites the bound display text on selection, appending the seasons count only
            // if it is not already shown.
            string seasonsSuffix = $" ({rosteredPlayer.SeasonsPlayed})";
            // With SeasonsPlayed 4, "J. Smith QB KC" becomes "J. Smith QB KC (4)", and a later
            // pick leaves it as it is; null text also passes this check and becomes " (4)".
            if (rosteredPlayer.FirstInitialLastNamePositionAndTeam?.EndsWith(seasonsSuffix) != true)
                rosteredPlayer.FirstInitialLastNamePositionAndTeam = $"{rosteredPlayer.FirstInitialLastNamePositionAndTeam}{seasonsSuffix}";
        }

        // This runs after the suffix step, so the text changes even when no stats view opens.
        if (rosteredPlayer == null || !((BindingContext as DynastyForSaleViewModel) is DynastyForSaleViewModel dynastyForSaleViewModel))
        {
            return;
        }

        PlayerHistoricalStatsView playerHistoricalStatsView = new PlayerHistoricalStatsView(dynastyForSaleViewModel.GetPlayerHistoricalStats, rosteredPlayer);

        await Navigation.PushModalAsync(playerHistoricalStatsView);

        (lstvwRosteredPlayerId as Syncfusion.Maui.ListView.SfListView).SelectedItems = new System.Collections.ObjectModel.ObservableCollection<object>();
    }
}

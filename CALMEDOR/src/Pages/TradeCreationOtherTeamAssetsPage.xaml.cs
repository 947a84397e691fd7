/*
 * Sets up a page listing another team's roster and draft picks, giving each list its row template,
 * then binding the injected view model.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TradeCreationOtherTeamAssetsPage : ContentPage
{
    public TradeCreationOtherTeamAssetsPage(TradeCreationOtherTeamAssetsPageViewModel tradeCreationOtherTeamAssetsPageViewModel)
    {
        // Must run first, since it creates the named list views used below.
        InitializeComponent();
        OtherTeamRosterListView.ItemTemplate = new DataTemplate(new PlayerRowTemplate().LoadDataTemplate);
        OtherTeamDraftPicksListView.ItemTemplate = CreateDraftPickTemplate();
        BindingContext = tradeCreationOtherTeamAssetsPageViewModel;
    }


}

/*
 * Clicking the clear-results button sets every league-type group's team list to null and resizes
 * the generated tree view, then empties the search bar and hides the clear-results panel.
 */
using CommunityToolkit.Mvvm.Input;
using FFImageLoading;
using CALMEDOR.Utilities;
using Syncfusion.Maui.ListView;
using CALMEDOR.Backend_Client_Code;
using CALMEDOR.Communications;
using CALMEDOR.ResourcesFiles;
using static CALMEDOR.Utilities.CustomClasses;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    private void ClearResultsButton_Clicked(object sender, EventArgs e)
    {
        try
        {
            foreach (CreateGlobalBidGroupVM_LeagueTypeGroup calmedorLeagueTypeGroup in _viewModel.LeagueTypeGroupsToSelect)
            {
                if(calmedorLeagueTypeGroup.UsersTeams is not null)
                {
                    calmedorLeagueTypeGroup.UsersTeams = null;
                }
                // This runs once per group, even for groups whose team list was already null.
                GeneratedTreeViewNodes.ResizeListView();
            }
            SearchBar.Text = "";
            IsClearResultsPanelVisible = false;
        }
        catch (Exception)
        {
            throw;
        }
    }
}

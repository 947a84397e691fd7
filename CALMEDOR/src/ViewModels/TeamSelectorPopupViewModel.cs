/*
 * Backs a popup that lists the current session's teams and closes when one is picked. Appearing
 * loads the teams from the web service into Teams, tapping a team stores its LTUID and ChopLeague
 * and then pops the popup, and Close pops it with no choice made.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels;

[INotifyPropertyChanged]
public partial class TeamSelectorPopupViewModel : BaseViewModel
{
    #region private properties 
    [ObservableProperty]
    private string selectedTeamLTUID = string.Empty;

    [ObservableProperty]
    private ObservableCollection<TeamSummaryItemForMobile> teams = [];
    #endregion private properties 

    #region dependency injection 
    private readonly IFFPCWebService calmedorWebService;

    public TeamSelectorPopupViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }
    #endregion dependency injection 

    #region AppearingCommand

    [RelayCommand]
    async Task AppearingAsync()
    {
        // Any exception from the service call is swallowed, so Teams keeps whatever it held
        // before.
        try
        {
            await Refresh();
        }
        catch (Exception)
        {
        }
    }
    #endregion AppearingCommand

    #region CloseCommand
    [RelayCommand]
    async Task Close()
    {
        await MopupService.Instance.PopAsync(true);

    }
    #endregion CloseCommand

    #region private methods

    private async Task Refresh()
    {
        IEnumerable<TeamSummaryItemForMobile> teamSummary = await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID));

        // Assigning a new collection to Teams, rather than adding items one by one, raises a
        // single property-change notification for the bound list.
        Teams = new ObservableCollection<TeamSummaryItemForMobile>(teamSummary);
    }

    #endregion private methods


    #region TeamTappedCommand
    [RelayCommand]
    async Task TeamTapped(TeamSummaryItemForMobile team)
    {
        // Both values are stored before the popup is popped.
        SelectedTeamLTUID = team.LTUID;

        SiteSettings.ChopLeague = team.ChopLeague;

        await MopupService.Instance.PopAsync(true);
    }
    #endregion TeamTappedCommand



}

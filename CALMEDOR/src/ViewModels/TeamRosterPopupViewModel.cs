/*
 * Loads a team's roster for a popup when it appears, using LeagueID and TeamID set by the caller
 * and the current SiteSettings.NFLWeek. Close pops the popup.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

public partial class TeamRosterPopupViewModel : ObservableObject
{
    readonly IFFPCWebService calmedorWebService;

    /// <summary>
    /// Both IDs default to 0 and must be set before Appearing runs.
    /// </summary>
    public int LeagueID = 0;
    public int TeamID = 0;

    [ObservableProperty]
    TeamRosterPopupVM rosterVM = null!;

    public TeamRosterPopupViewModel(IFFPCWebService calmedorWebService)
	{
        this.calmedorWebService = calmedorWebService;
	}

    [RelayCommand]
	async Task Appearing()
    {
        TeamRosterInputModel teamRosterInputModel = new TeamRosterInputModel(LeagueID, TeamID, SiteSettings.NFLWeek);
        // Assigning through the generated property raises change notification for bindings.
        RosterVM = await calmedorWebService.GetTeamRosterForCALMEDORLeaderboard(teamRosterInputModel);
    }   

    [RelayCommand]
	async Task Close()
    {
        await MopupService.Instance.PopAsync(true);   
    }
}

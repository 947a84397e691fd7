/*
 * Backs a chop-league standings screen. On appearing it calls the league-details endpoint, then
 * fetches remaining and eliminated team records, shortens long names and fills two observable
 * collections. Tapping a remaining team opens a roster popup and sets a one-shot flag so the next
 * Appearing call skips the reload. Close navigates back.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class StandingsChopPageViewModel : BaseViewModel
{
    #region Class Variables and Constructor

    readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    bool isBusy;

    [ObservableProperty]
    string tableHeader1 = "Remaining Teams";

    [ObservableProperty]
    string tableHeader2 = "Eliminated Teams";

    [ObservableProperty]
    ObservableRangeCollection<AliveTeamStandingsRecord> aliveTeams = [];

    [ObservableProperty]
    ObservableRangeCollection<ChoppedTeamStandingsRecord> choppedTeams = [];

    /// <summary>
    /// Set only by ShowTeamRoster and cleared by the next Appearing call, so it suppresses exactly
    /// one reload.
    /// </summary>
    bool doNotRefresh;

    public StandingsChopPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    #endregion

    [RelayCommand]
    async Task Appearing()
    {
        // Any exception from either web call is swallowed; the collections keep whatever state
        // they reached, possibly cleared if Refresh had started.
        try
        {
            if (doNotRefresh)
            {
                doNotRefresh = false;
                return;
            }

            // The result is discarded; it is awaited so this call finishes before the standings
            // are requested.
            await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            await Refresh();
        }
        catch (Exception)
        {
        }
    }

    async Task Refresh()
    {
        // Clearing happens before the web call, so the lists show empty while the request runs.
        AliveTeams.Clear();
        ChoppedTeams.Clear();

        LeagueInputModel model = new LeagueInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
        var leagueChopStandingsVM = await calmedorWebService.GetChopLeagueStandings(model);

        List<AliveTeamStandingsRecord> aliveTeamsToAdd = leagueChopStandingsVM.AliveTeams;
        List<ChoppedTeamStandingsRecord> choppedTeamsToAdd = leagueChopStandingsVM.ChoppedTeams;

        // Need to shorten the names because of screen width limitations.
        foreach (AliveTeamStandingsRecord team in aliveTeamsToAdd)
        {
            // The records are changed in place. For example, a 30-character name becomes its first
            // 23 characters plus "..", 25 in all; a name of exactly 23 characters is left as it
            // is.
            if (team.TeamName.Length > 23)
            {
                team.TeamName = team.TeamName.Substring(0, 23) + "..";
            }
        }

        foreach (ChoppedTeamStandingsRecord team in choppedTeamsToAdd)
        {
            if (team.TeamName.Length > 23)
            {
                team.TeamName = team.TeamName.Substring(0, 23) + "..";
            }
        }

        // Each list is added as one batch rather than item by item.
        AliveTeams.AddRange(aliveTeamsToAdd, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        ChoppedTeams.AddRange(choppedTeamsToAdd, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
    }

    [RelayCommand]
    async Task ShowTeamRoster(AliveTeamStandingsRecord standingsItem)
    {
        // A null selection returns before the flag is set, so the next Appearing call still
        // reloads.
        if (standingsItem == null)
        {
            return;
        }

        doNotRefresh = true;

        // The popup gets its league from SiteSettings.LeagueID, while the standings requests use
        // SiteSettings.LTUID.
        var teamRosterPopupVM = new TeamRosterPopupViewModel(calmedorWebService)
        {
            LeagueID = SiteSettings.LeagueID,
            TeamID = standingsItem.TeamID
        };

        var teamRosterPopup = new TeamRosterPopup(teamRosterPopupVM);

        await MopupService.Instance.PushAsync(teamRosterPopup);
    }

    [RelayCommand]
    async Task Close()
    {
        await Shell.Current.GoToAsync("..");
    }
}

/*
 * Drives a two-week playoff page: Appearing fetches league details and the playoff bracket, fixes
 * the viewed week inside weeks 13 to 14, and Refresh maps that week onto two bracket matches with
 * their labels. The previous and next week commands move within that range and call Refresh again,
 * so Appearing must run first to fill LeaguePlayoffsVM. Other commands navigate by Shell routes,
 * and ShowMatchup opens the scoreboard for the chosen match and viewed week.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class Playoffs4T2WPageViewModel : BaseViewModel
{
    readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    string playoffsTypeLabel;

    [ObservableProperty]
    string match1Label;

    [ObservableProperty]
    string match2Label;

    [ObservableProperty]
    LeagueDetailsVMForMobile viewingLeagueDetails;

    [ObservableProperty]
    LeaguePlayoffsViewModel leaguePlayoffsVM;

    [ObservableProperty]
    int viewingWeek;

    [ObservableProperty]
    PlayoffMatch match1;

    [ObservableProperty]
    PlayoffMatch match2;

    public Playoffs4T2WPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

        // A zero week means none has been chosen yet, so it starts from the current NFL week; the
        // next two checks then clamp it, e.g. week 16 becomes 14 and week 5 becomes 13.
        if(ViewingWeek == 0)
        {
            ViewingWeek = SiteSettings.NFLWeek;
        }

        if(ViewingWeek > 14)
        {
            ViewingWeek = 14;
        }

        if(ViewingWeek < 13)
        {
            ViewingWeek = 13;
        }

        // Only league type ID 1 gets the main event label; every other ID shows the other title.
        PlayoffsTypeLabel = ViewingLeagueDetails.CALMEDORLeagueTypeID == 1 ? "Main Event League Playoffs" : "Big Gorilla League Playoffs";
        LeaguePlayoffsVM = await calmedorWebService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(SiteSettings.LTUID, SiteSettings.SessionID));

        await Refresh();
    }

    private async Task Refresh()
    {
        // Week 13 holds the semi-finals as match numbers 1 and 2, week 14 the championship and
        // third place as numbers 3 and 4; any other week leaves the labels and matches as they
        // were.
        switch(ViewingWeek)
        {
            case 13:
                Match1Label = "SEMI-FINAL 1";
                Match2Label = "SEMI-FINAL 2";
                var match1Week13 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 1);
                var match2Week13 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 2);

                Match1 = match1Week13;
                Match2 = match2Week13;
                break;

            case 14:
                Match1Label = "CHAMPIONSHIP";
                Match2Label = "3RD PLACE";
                var match1Week14 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 3);
                var match2Week14 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 4);

                Match1 = match1Week14;
                Match2 = match2Week14;
                break;
        }
    }

    [RelayCommand]
    async Task Back()
    {
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    async Task ShowRoster()
    {
        await Shell.Current.GoToAsync("setlineuppage");
    }

    [RelayCommand]
    async Task ShowLiveScoring()
    {
        await Shell.Current.GoToAsync("scoreboardpage");
    }

    [RelayCommand]
    async Task ShowLeague()
    {
        await Shell.Current.GoToAsync("leaguemenupage");
    }

    [RelayCommand]
    async Task ShowPreviousWeek()
    {
        // Week 13 is the first playoff week, so stepping back stops there.
        if(ViewingWeek > 13)
        {
            ViewingWeek--;
            await Refresh();
        }
    }

    [RelayCommand]
    async Task ShowNextWeek()
    {
       // The upper limit is the current NFL week clamped to 13..14, so before week 14 arrives the
       // user cannot step ahead to it; with NFL week 13 and ViewingWeek 13, nothing changes.
       var maxWeek = SiteSettings.NFLWeek;
       if(SiteSettings.NFLWeek > 14)
        {
            maxWeek = 14;
        } else if(SiteSettings.NFLWeek < 13)
        {
            maxWeek = 13;
        }
       if (ViewingWeek < maxWeek)
        {
            ViewingWeek++;
            await Refresh();
        }
    }

    [RelayCommand]
    async Task ShowMatchup(PlayoffMatch match)
    {
        // Before week 13 only the alert is shown and no navigation happens, even when a match is
        // given.
        if(SiteSettings.NFLWeek < 13)
        {
            await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("View Scoreboard", $"The scoreboard is not available until the league playoffs start in week 13", "OK");
            return;
        }

        if(match == null) { return; }
        // The scoreboard opens at the viewed week and on the match's first team, both passed as
        // query parameters.
        var scoreboardurl = "//MyTeamsPage/scoreboardpage?ScoreboardWeekOnOpen=" + ViewingWeek.ToString() + "&ScoreboardTeamIDOnOpen=" + match.Team1TeamID.ToString();
        await Shell.Current.GoToAsync(scoreboardurl);
    }

}

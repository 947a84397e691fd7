/*
 * Runs a playoff page for weeks 15 to 17. When the page appears, it loads league details and
 * playoff matches from the web service, clamps the viewed week into that range, then chooses the
 * two featured matches by match number. Refresh turns ViewingWeek into labels, matches and
 * bye-week visibility, so it needs LeaguePlayoffsVM loaded first. The week arrows step ViewingWeek
 * and call Refresh again, and the other commands navigate through Shell routes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using CALMEDOR.Communications;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class Playoffs6T3WPageViewModel : BaseViewModel
{
    readonly IFFPCWebService calmedorWebService;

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

    [ObservableProperty]
    bool showByeWeekSection;

    [ObservableProperty]
    ObservableRangeCollection<PlayoffMatch> byeWeeksMatchups = new ObservableRangeCollection<PlayoffMatch>();

    public Playoffs6T3WPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new
            LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

        // A zero week means none is chosen yet, so the page starts at the site's current NFL week.
        // A week kept from an earlier appearance is reused. The clamps then force it into 15..17,
        // so week 12 becomes 15 and week 19 becomes 17.
        if (ViewingWeek == 0) { ViewingWeek = SiteSettings.NFLWeek; }
        if (ViewingWeek > 17) { ViewingWeek = 17; }
        if (ViewingWeek < 15) { ViewingWeek = 15; }

        // This must load before Refresh, which reads PlayoffsMatches without a null check.
        LeaguePlayoffsVM = await calmedorWebService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(SiteSettings.LTUID, SiteSettings.SessionID));

        await Refresh();
    }
    
    async Task Refresh()
    {
        // Weeks outside 15..17 match no case, so the shown labels and matches stay as they were.
        switch (ViewingWeek)
        {
            case 15:
                Match1Label = "MATCHUP 1";
                Match2Label = "MATCHUP 2";
                // Find returns null when no match has that number, and the bound match then
                // becomes null.
                var match1 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 2);
                var match2 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 3);
                Match1 = match1;
                Match2 = match2;
                ShowByeWeekSection = true;

                // Only week 15 fills the bye-week list, with matches 1 and 4. Later weeks hide the
                // section but leave the list's old contents in place.
                var byesWeeksMatches = LeaguePlayoffsVM.PlayoffsMatches.FindAll(m => m.MatchNumber == 1 || m.MatchNumber == 4);
                ByeWeeksMatchups.Clear();
                ByeWeeksMatchups.AddRange(byesWeeksMatches, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                break;
            case 16:
                Match1Label = "SEMI-FINAL 1";
                Match2Label = "SEMI-FINAL 2";
                var sfMatch1 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 5);
                var sfMatch2 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 6);
                Match1 = sfMatch1;
                Match2 = sfMatch2;
                ShowByeWeekSection = false;
                break;
            case 17:
                Match1Label = "CHAMPIONSHIP";
                Match2Label = "3RD PLACE";
                var fMatch1 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 7);
                var fMatch2 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 8);
                Match1 = fMatch1;
                Match2 = fMatch2;
                ShowByeWeekSection = false;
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
        // Week 15 is the lowest week the page shows.
        if (ViewingWeek <= 15) return;

        ViewingWeek--;
        await Refresh();
    }

    [RelayCommand]
    async Task ShowNextWeek()
    {
        // The upper bound is the current NFL week clamped to 15..17, so the user cannot step past
        // the week in progress. For NFL week 16, only weeks 15 and 16 are reachable, and before
        // week 15 the limit is 15.
        int maxWeek = SiteSettings.NFLWeek;
        if (SiteSettings.NFLWeek > 17) maxWeek = 17;
        else if (SiteSettings.NFLWeek < 15) maxWeek = 15;
        if (ViewingWeek >= maxWeek) return;

        ViewingWeek++;
        await Refresh();
    }

    [RelayCommand]
    async Task ShowMatchup(PlayoffMatch match)
    {
        // Before the playoffs start, an alert replaces navigation even when a match was passed.
        if (SiteSettings.NFLWeek < 15)
        {
            await Application.Current.Windows[0].Page.DisplayAlert("View Scoreboard",
                "The scoreboard is not available until the league playoffs start in week 15", "OK");
            return;
        }

        if (match == null) { return; }

		// The absolute route opens the scoreboard under MyTeamsPage, preset to the viewed week and
		// the match's first team.
		string navArgs = "//MyTeamsPage/scoreboardpage?ScoreboardWeekOnOpen=" + ViewingWeek.ToString()
			+ "&ScoreboardTeamIDOnOpen=" + match.Team1TeamID.ToString();

        await Shell.Current.GoToAsync(navArgs);
    }
}

/*
 * Drives a playoff leaderboard page that covers NFL weeks 15 through 17. On appearing, it loads
 * league details and playoff data from the web service, clamps the viewed week into that range,
 * and rebuilds two bound lists for that week. Refresh splits the one championship bracket
 * leaderboard into a main list and a side list, using the "Q" and "E" markers in the week point
 * strings. The week-stepping commands change ViewingWeek by one and call Refresh again, so they
 * rely on Appearing having loaded LeaguePlayoffsVM first. The other commands navigate by Shell
 * routes.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [ObservableObject]
    public partial class PlayoffsVP6T3WPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Supplies both league details and playoff data, and is set only in the constructor.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        string autoQualifiedOrEliminatedTeamsHeadingLabel;

        [ObservableProperty]
        string match1Label;

        [ObservableProperty]
        string match2Label;

        [ObservableProperty]
        string match3Label;

        [ObservableProperty]
        LeagueDetailsVMForMobile viewingLeagueDetails;

        [ObservableProperty]
        LeaguePlayoffsViewModel leaguePlayoffsVM;

        [ObservableProperty]
        int viewingWeek;

        /// <summary>
        /// False for week 15 and true for weeks 16 and 17, as set in Refresh.
        /// </summary>
        [ObservableProperty]
        bool showChampionshipLeaderboardWeekPointsColumn;

        /// <summary>
        /// Holds the side list: the auto-qualified teams for week 15, or the eliminated teams for
        /// weeks 16 and 17, under the heading in AutoQualifiedOrEliminatedTeamsHeadingLabel.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<FFPCVPLeaderboardItemForMobile> autoQualifyingEliminatedTeams = new ObservableRangeCollection<FFPCVPLeaderboardItemForMobile>();

        [ObservableProperty]
        ObservableRangeCollection<FFPCVPLeaderboardItemForMobile> championshipLeaderboardTeams = new ObservableRangeCollection<FFPCVPLeaderboardItemForMobile>();

        public PlayoffsVP6T3WPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Appearing()
        {
            ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
            // Zero is the int default, so a week already chosen is kept and only an unset one
            // falls back to the current NFL week. The two checks below then clamp it: NFL week 3
            // becomes 15, and week 18 becomes 17.
            if (ViewingWeek == 0)
            {
                ViewingWeek = SiteSettings.NFLWeek;
            }
            if (ViewingWeek > 17)
            {
                ViewingWeek = 17;
            }
            if (ViewingWeek < 15)
            {
                ViewingWeek = 15;
            }


            // Playoff data is fetched only after the week is settled, because Refresh reads both.
            LeaguePlayoffsVM = await calmedorWebService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(SiteSettings.LTUID, SiteSettings.SessionID));
            await Refresh();
        }

        async Task Refresh()
        {
            // Every entry is stamped with the viewed week before filtering, so whichever list an
            // item lands in carries the same week.
            foreach (var item in LeaguePlayoffsVM.ChampionshipBracketLeaderboard)
            {
                item.DisplayWeek = ViewingWeek;
            }
            switch (ViewingWeek)
            {
                case 15:
                    ShowChampionshipLeaderboardWeekPointsColumn = false;
                    // Teams not marked "Q" form the main list, ordered highest week-15 points
                    // first because y is compared to x (for example, 120.5 comes before 98.0).
                    var wk15NonQualifyingOrEliminatingTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points != "Q");
                    wk15NonQualifyingOrEliminatingTeams.Sort((x, y) =>
                    y.WK15PointsDecimal.CompareTo(x.WK15PointsDecimal));
                    ChampionshipLeaderboardTeams.ReplaceRange(wk15NonQualifyingOrEliminatingTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "AUTO-QUALIFIED FOR WEEK 16 AND 17";
                    var wk15QualifyingTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points == "Q");
                    AutoQualifyingEliminatedTeams.ReplaceRange(wk15QualifyingTeams);
                    break;
                case 16:
                    ShowChampionshipLeaderboardWeekPointsColumn = true;
                    // Teams not marked "E" in WK16Points stay in the main list without sorting, so
                    // they keep the order of ChampionshipBracketLeaderboard.
                    var wk16NonQualifyingOrEliminatingTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                    ChampionshipLeaderboardTeams.ReplaceRange(wk16NonQualifyingOrEliminatingTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "ELIMINATED WEEK 15";
                    var wk16QualifyingTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                    AutoQualifyingEliminatedTeams.ReplaceRange(wk16QualifyingTeams);
                    break;
                // Builds the same two lists and heading as week 16, using the WK16Points markers.
                case 17:
                    ShowChampionshipLeaderboardWeekPointsColumn = true;
                    var wk17NonQualifyingOrEliminatingTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                    ChampionshipLeaderboardTeams.ReplaceRange(wk17NonQualifyingOrEliminatingTeams);

                    AutoQualifiedOrEliminatedTeamsHeadingLabel = "ELIMINATED WEEK 15";
                    var wk17QualifyingTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                    AutoQualifyingEliminatedTeams.ReplaceRange(wk17QualifyingTeams);
                    break;
                default:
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
            // The lower bound of 15 matches the clamp in Appearing.
            if (ViewingWeek > 15)
            {
                ViewingWeek -= 1;
                await Refresh();
            }
        }

        [RelayCommand]
        async Task ShowNextWeek()
        {
            // Caps forward stepping at the current NFL week clamped into 15 to 17. NFL week 16
            // allows up to 16, week 20 allows up to 17, and week 10 gives 15, which blocks any
            // step forward.
            var maxPastPlayoffs = SiteSettings.NFLWeek > 17 ? 17 : SiteSettings.NFLWeek < 15 ? 15 : SiteSettings.NFLWeek;

            if (ViewingWeek < maxPastPlayoffs)
            {
                ViewingWeek += 1;
                await Refresh();
            }
        }

        [RelayCommand]
        async Task ShowTeamScoreboard(FFPCVPLeaderboardItemForMobile leaderboardItem)
        {
            // This check runs before the null check, so before week 15 the alert appears even for
            // a null item.
            if (SiteSettings.NFLWeek < 15)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("View Scoreboard", "The scoreboard is not available until the league playoffs start in week 15", "OK");
                return;
            }
            if (leaderboardItem == null)
            {
                return;
            }
            // With week 16 and team 42, this gives the query
            // ScoreboardWeekOnOpen=16&ScoreboardTeamIDOnOpen=42.
            string urlToGoTo = "//MyTeamsPage/scoreboardpage?ScoreboardWeekOnOpen=" + ViewingWeek.ToString() + "&ScoreboardTeamIDOnOpen=" + leaderboardItem.TeamID.ToString();
            await Shell.Current.GoToAsync(urlToGoTo);
        }
    }
}

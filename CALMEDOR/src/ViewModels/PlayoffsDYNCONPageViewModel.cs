/*
 * Loads a league's playoff data from the web service and turns it into leaderboard lists, matchup
 * slots and labels for one playoff week, clamped to weeks 15 to 17. Appearing fetches league
 * details, settles ViewingWeek, fetches the playoffs data and then calls Refresh. The
 * week-stepping commands change ViewingWeek and call Refresh again without refetching, so
 * Appearing must have run first because Refresh reads LeaguePlayoffsVM. The remaining commands
 * navigate through Shell or swap styles and visibility flags between the championship and
 * consolation tabs.
 */
using CALMEDOR.Communications;
using CALMEDOR.Services;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;


namespace CALMEDOR.ViewModels;
#nullable disable

[ObservableObject]
public partial class PlayoffsDYNCONPageViewModel : BaseViewModel
{

	/// <summary>
	/// Used only in Appearing, to fetch the league details and the playoffs data.
	/// </summary>
	readonly IFFPCWebService calmedorWebService;

	/// <summary>
	/// These initial values match the championship tab being active; the two tab commands swap the
	/// same two resource keys between these properties.
	/// </summary>
	[ObservableProperty]
	Style championshipLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

	[ObservableProperty]
	Style consolationLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

	[ObservableProperty]
	bool championshipLeaderboardUnderlineVisible = true;

	[ObservableProperty]
	bool consolationLeaderboardUnderlineVisible;

	[ObservableProperty]
	bool showChampionshipLeaderboardSection = true;

	[ObservableProperty]
	bool showConsolationLeaderboardSection;

	/// <summary>
	/// Holds the teams listed under AutoQualifiedOrEliminatedTeamsHeadingLabel: the auto-qualified
	/// teams in week 15 and the eliminated teams in weeks 16 and 17.
	/// </summary>
	[ObservableProperty]
	ObservableRangeCollection<FFPCVPLeaderboardItemForMobile> autoQualifyingEliminatedTeams = new();

	[ObservableProperty]
	ObservableRangeCollection<FFPCVPLeaderboardItemForMobile> championshipLeaderboardTeams = new();

	/// <summary>
	/// Filled only in week 15; later weeks leave it as it was and hide its section through
	/// ShowConsolationBracketByeWeekSection instead.
	/// </summary>
	[ObservableProperty]
	ObservableRangeCollection<PlayoffMatch> byeWeeksMatchups = new();

	[ObservableProperty]
	string autoQualifiedOrEliminatedTeamsHeadingLabel;

	[ObservableProperty]
	bool showChampionshipLeaderboardWeekPointsColumn;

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

	/// <summary>
	/// Zero until the first Appearing; after that Appearing and the step commands keep it between
	/// 15 and 17.
	/// </summary>
	[ObservableProperty]
	int viewingWeek;

	[ObservableProperty]
	PlayoffMatch match1;

	[ObservableProperty]
	PlayoffMatch match2;

	[ObservableProperty]
	PlayoffMatch match3;

	[ObservableProperty]
	bool showConsolationBracketByeWeekSection;

	[ObservableProperty]
	bool showMatchup3;

	public PlayoffsDYNCONPageViewModel(IFFPCWebService calmedorWebService)
	{
		this.calmedorWebService = calmedorWebService;
	}

	[RelayCommand]
	async Task Appearing()
	{
		ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new(SiteSettings.SessionID, SiteSettings.LTUID));

		#region Determine which week to display

		// The order matters: zero is replaced by the current NFL week first, then the result is
		// clamped. With NFLWeek 12 it becomes 12 and is raised to 15; with NFLWeek 18 it is
		// lowered to 17. A week kept from an earlier visit is not reset, only clamped.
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

		#endregion

		// Fetched after the week is settled; Refresh reads this object for every week switch.
		var tempDetails = await calmedorWebService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(SiteSettings.LTUID, SiteSettings.SessionID));
		LeaguePlayoffsVM = tempDetails;
		await Refresh();
	}

	/// <summary>
	/// Rebuilds the lists, labels and matches from the already loaded LeaguePlayoffsVM for
	/// ViewingWeek. A week outside 15 to 17 matches no case, so only DisplayWeek is updated and the
	/// other properties keep their previous values.
	/// </summary>
	async Task Refresh()
	{
		//Set the display week
		foreach (var item in LeaguePlayoffsVM.ChampionshipBracketLeaderboard)
		{
			item.DisplayWeek = ViewingWeek;
		}

		#region Set leaderboard and playoffs matches based on which week we're displaying

		switch (ViewingWeek)
		{
			case 15:
                #region week 15
                ShowChampionshipLeaderboardWeekPointsColumn = false;

				// A WK15Points value of "Q" marks an auto-qualified team. Those teams are kept out
				// of the ranked list, and the rest are sorted by week 15 points in descending
				// order, so 120.5 comes before 98.
				var wk15Teams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points != "Q");
				wk15Teams.Sort((x, y) => y.WK15PointsDecimal.CompareTo(x.WK15PointsDecimal));
				ChampionshipLeaderboardTeams.ReplaceRange(wk15Teams);

				AutoQualifiedOrEliminatedTeamsHeadingLabel = "AUTO-QUALIFIED FOR WEEK 16 AND 17";
				var qualifiedTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK15Points == "Q");
				AutoQualifyingEliminatedTeams.ReplaceRange(qualifiedTeams);

				Match1Label = "MATCHUP 1";
				Match2Label = "MATCHUP 2";
				Match3Label = string.Empty;

				// Week 15 shows matches 3 and 4. Match3 gets an empty match rather than null and
				// is hidden through ShowMatchup3.
				var match1tmp = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 3);
				var match2tmp = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 4);
				Match1 = match1tmp;
				Match2 = match2tmp;
				Match3 = new();

				ShowMatchup3 = false;

				ShowConsolationBracketByeWeekSection = true;

				// Matches 1 and 2 feed the bye-week consolation section, which is visible only in
				// week 15.
				var consolationBracket1 = LeaguePlayoffsVM.PlayoffsMatches.FindAll(m => m.MatchNumber == 1 || m.MatchNumber == 2);
				ByeWeeksMatchups.ReplaceRange(consolationBracket1);

                break;
                #endregion

            case 16:
                #region week 16
                ShowChampionshipLeaderboardWeekPointsColumn = true;

                // A WK16Points value of "E" marks a team eliminated in week 15. There is no sort
                // here, so the list keeps the leaderboard's order.
                var wk16Teams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                ChampionshipLeaderboardTeams.ReplaceRange(wk16Teams);

                AutoQualifiedOrEliminatedTeamsHeadingLabel = "ELIMINATED WEEK 15";
                var eliminatedTeams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                AutoQualifyingEliminatedTeams.ReplaceRange(eliminatedTeams);

                Match1Label = "SEMI-FINAL 1";
                Match2Label = "SEMI-FINAL 2";
                Match3Label = "PLAYOFF FOR #5 PICK";

                // Week 16 uses matches 5, 6 and 7, and it is the only week that shows a third
                // matchup.
                var match1tmpW16 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 5);
                var match2tmpW16 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 6);
                var match3tmpW16 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 7);
                Match1 = match1tmpW16;
                Match2 = match2tmpW16;
                Match3 = match3tmpW16;

                ShowMatchup3 = true;

                ShowConsolationBracketByeWeekSection = false;

                break;
                #endregion

            case 17:
                #region week 17
                ShowChampionshipLeaderboardWeekPointsColumn = true;

                // Week 17 still splits the teams on WK16Points, so the remaining and eliminated
                // teams are the same as in week 16.
                var wk17Teams = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points != "E");
                ChampionshipLeaderboardTeams.ReplaceRange(wk17Teams);

                AutoQualifiedOrEliminatedTeamsHeadingLabel = "ELIMINATED WEEK 15";
                var eliminatedTeamsW17 = LeaguePlayoffsVM.ChampionshipBracketLeaderboard.FindAll(x => x.WK16Points == "E");
                AutoQualifyingEliminatedTeams.ReplaceRange(eliminatedTeamsW17);

                Match1Label = "PLAYOFF FOR #1 PICK";
                Match2Label = "PLAYOFF FOR #3 PICK";
                Match3Label = string.Empty;

                // Week 17 uses matches 8 and 9; Match3 is emptied and hidden as in week 15.
                var match1tmpW17 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 8);
                var match2tmpW17 = LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 9);
                Match1 = match1tmpW17;
                Match2 = match2tmpW17;
                Match3 = new();

                ShowMatchup3 = false;

                ShowConsolationBracketByeWeekSection = false;

                break;
                #endregion
        }

        #endregion
    }

    [RelayCommand]
	async Task Back()
	{
		// ".." pops one page off the Shell navigation stack.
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
		// Stops at 15. It redraws from the cached data and does not call the service.
		if (ViewingWeek > 15)
		{
			ViewingWeek -= 1;

			await Refresh();
		}
	}

	[RelayCommand]
	async Task ShowNextWeek()
	{
		// The upper limit is the current NFL week clamped to 15 to 17, so the user cannot step
		// past the current week. With NFLWeek 16 and ViewingWeek 16, nothing happens; with NFLWeek
		// 20 the limit is 17.
		int max = SiteSettings.NFLWeek;
		if (SiteSettings.NFLWeek > 17)
		{
			max = 17;
		}
		else if (SiteSettings.NFLWeek < 15)
		{
			max = 15;
		}

		if (ViewingWeek < max)
		{
			ViewingWeek += 1;

			await Refresh();
		}
	}

	[RelayCommand]
	async Task ShowMatchup(PlayoffMatch match)
	{
		// This check runs before the null check, so the alert appears even when no match is
		// passed.
		if (SiteSettings.NFLWeek < 15)
		{
			await Application.Current.Windows[0].Page.DisplayAlert("View Scoreboard", "The scoreboard is not available until the league playoffs start in week 15", "OK");
			return;
		}

		if (match == null)
		{
			return;
		}

		// Absolute route that opens the scoreboard at the viewed week, focused on the match's
		// Team1.
		string uri = "//MyTeamsPage/scoreboardpage?ScoreboardWeekOnOpen=" + ViewingWeek.ToString() + "&ScoreboardTeamIDOnOpen=" + match.Team1TeamID.ToString();
        await Shell.Current.GoToAsync(uri);
    }

    [RelayCommand]
    async Task ShowTeamScoreboard(FFPCVPLeaderboardItemForMobile leaderboardItem)
	{
        if (SiteSettings.NFLWeek < 15)
        {
            await Application.Current.Windows[0].Page.DisplayAlert("View Scoreboard", "The scoreboard is not available until the league playoffs start in week 15", "OK");
            return;
        }

        if (leaderboardItem == null)
		{
			return;
		}

        // Same route as ShowMatchup, but focused on the tapped leaderboard team.
        string uri = "//MyTeamsPage/scoreboardpage?ScoreboardWeekOnOpen=" + ViewingWeek.ToString() + "&ScoreboardTeamIDOnOpen=" + leaderboardItem.TeamID.ToString();
        await Shell.Current.GoToAsync(uri);
    }

    [RelayCommand]
    async Task ShowChampionshipLeaderboard()
	{
        // This command and ShowConsolationLeaderboard set mirror-image values, so exactly one tab
        // is styled active, underlined and shown at a time.
        ChampionshipLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
		ConsolationLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

		ChampionshipLeaderboardUnderlineVisible = true;
		ConsolationLeaderboardUnderlineVisible = false;

		ShowChampionshipLeaderboardSection = true;
		ShowConsolationLeaderboardSection = false;
	}

    [RelayCommand]
    async Task ShowConsolationLeaderboard()
    {
        ChampionshipLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        ConsolationLeaderboardButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

        ChampionshipLeaderboardUnderlineVisible = false;
        ConsolationLeaderboardUnderlineVisible = true;

        ShowChampionshipLeaderboardSection = false;
        ShowConsolationLeaderboardSection = true;
    }
}

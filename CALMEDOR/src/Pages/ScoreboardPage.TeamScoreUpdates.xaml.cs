/*
 * Copies the current scoreboard state from the page's view model onto the page's named controls.
 * It fills in the away team comparison view, the home team logo and header, the stats detail menu
 * buttons and underlines, the my-team section and the bench list. Every value is a one-time
 * property assignment, so the controls only show later view model changes when this method runs
 * again.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using System.Diagnostics.Tracing;

namespace CALMEDOR.Pages;


public partial class ScoreboardPage : ContentPage
{
    private void UpdateAllTeamScores(ScoreboardPageViewModel scoreboardPageViewModel)
    {
        // When the view model or its matchup instance is null, nothing is assigned and every
        // control keeps its previous state.
        if(scoreboardPageViewModel != null && scoreboardPageViewModel.MatchupScoreboardVMInstance != null) {

			AwayTeamComparisonTodosView.SetFantasyPoints(scoreboardPageViewModel.MatchupScoreboardVMInstance.AwayTeamFantasyPoints); 


			AwayTeamComparisonTodosView.SetLogoImageUrl(scoreboardPageViewModel.MatchupScoreboardVMInstance.AwayTeamLogoImageUrl);


			AwayTeamComparisonTodosView.HeaderView.IsVisible = scoreboardPageViewModel.ShowMatchupHeader;

			AwayTeamComparisonTodosView.IsVisible = scoreboardPageViewModel.ShowTeamHeader;



			// The home logo is set on its own image control rather than through
			// HomeTeamHeaderDisplay, unlike the away logo, which goes through the comparison view.
			string source = scoreboardPageViewModel.MatchupScoreboardVMInstance.HomeTeamLogoImageUrl;
			LogoImage_ForXAge.Source = source;

			bool isEmpireReigningChampValue = scoreboardPageViewModel.MatchupScoreboardVMInstance.HomeTeamIsEmpireReigningChamp;
			HomeTeamHeaderDisplay.IsEmpireReigningChamp = isEmpireReigningChampValue;




			string teamNameFomatted = scoreboardPageViewModel.MatchupScoreboardVMInstance.HomeTeamName;
			HomeTeamHeaderDisplay.SetTeamName(teamNameFomatted);

			decimal projectedFantasyPointsValue = scoreboardPageViewModel.MatchupScoreboardVMInstance.HomeTeamProjectedFantasyPoints;
			HomeTeamHeaderDisplay.SetProjectedPoints(projectedFantasyPointsValue);


			decimal fantasyPointsValue = scoreboardPageViewModel.MatchupScoreboardVMInstance.HomeTeamFantasyPoints;

			HomeTeamHeaderDisplay.SetFantasyPoints(fantasyPointsValue);

			// This uses the same ShowTeamHeader flag as the away comparison view, so both team
			// headers show or hide together.
			HomeTeamHeaderDisplay.IsVisible = scoreboardPageViewModel.ShowTeamHeader;


			StatsDetailLevelMenuSection.IsVisible = scoreboardPageViewModel.ShowStatsDetailLevelMenuSection;

			// Each menu button takes both its command and its style from the view model, so the
			// view model decides how the active mode looks. The underlines are set from separate
			// flags below.
			LessStatsButton.Command = scoreboardPageViewModel.ShowLessStatsModeCommand;
			LessStatsButton.Style = scoreboardPageViewModel.LessStatsButtonStyle;

			MoreStatsButton.Command = scoreboardPageViewModel.ShowMoreStatsModeCommand;
			MoreStatsButton.Style = scoreboardPageViewModel.MoreStatsButtonStyle;

			TeamScoresButton.IsVisible = scoreboardPageViewModel.ShowTeamScoresMenuItem;
			TeamScoresButton.Command = scoreboardPageViewModel.ShowTeamScoresModeCommand;
			TeamScoresButton.Style = scoreboardPageViewModel.TeamScoresButtonStyle;

			LeaderboardButton.IsVisible = scoreboardPageViewModel.ShowLeaderboardMenuItem;
			LeaderboardButton.Command = scoreboardPageViewModel.ShowLeaderboardModeCommand;
			LeaderboardButton.Style = scoreboardPageViewModel.LeaderboardButtonStyle;

			LessStatsUnderline.IsVisible = scoreboardPageViewModel.LessStatsUnderlineVisible;
			MoreStatsUnderline.IsVisible = scoreboardPageViewModel.MoreStatsUnderlineVisible;
			TeamScoresUnderline.IsVisible = scoreboardPageViewModel.TeamScoresUnderlineVisible;
			LeaderboardUnderline.IsVisible = scoreboardPageViewModel.LeaderboardUnderlineVisible;


			// The comparison view gets the same flag that shows the menu section, together with
			// the starting slots it lays out.
			AwayTeamComparisonTodosView.ShowStatDetails(scoreboardPageViewModel.ShowStatsDetailLevelMenuSection, scoreboardPageViewModel.MatchupScoreboardVMInstance.StartingSlots);

			MyTeamSection.IsVisible = scoreboardPageViewModel.DisplayShowMyTeamSection;
			ShowMyTeamButton.Command = scoreboardPageViewModel.ShowMyTeamCommand;

			MatchupDetailsLessStatsView.IsVisible = scoreboardPageViewModel.ShowMatchupDetailsLessStats;

			// The bench list's item source is assigned again on every call.
			BenchSlotsListView.ItemsSource = scoreboardPageViewModel.MatchupScoreboardVMInstance.BenchSlots;
        }

    }
}

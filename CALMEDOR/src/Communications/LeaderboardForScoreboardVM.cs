/*
 * Groups a contest leaderboard's scores with the user's own team score and playoff flags; the
 * constructor creates both objects, so callers can read them at once without a null check.
 */
namespace CALMEDOR.Communications
{
	public class LeaderboardForScoreboardVM
	{
		public int CALMEDORLeagueTypeID { get; set; }
		public bool InContestPlayoffs { get; set; }
		public string ContestPlayoffsType { get; set; }
		public string ContestPlayoffsName { get; set; }
		public List<TeamContestScoreForMobile> LeaderboardScores { get; set; }
		public TeamContestScoreForMobile UsersTeamLeaderboardScore { get; set; }

		public LeaderboardForScoreboardVM()
		{
			this.LeaderboardScores = new List<TeamContestScoreForMobile>();
			this.UsersTeamLeaderboardScore = new TeamContestScoreForMobile();
		}
	}
}

/*
 * Carries a team's numeric ID and name for one leaderboard entry.
 */
namespace CALMEDOR.Communications
{
	public class CALMEDORLeaderboardItem
	{
		public int TeamID { get; set; }
		public string TeamName { get; set; }
	}
}

/*
 * Selects a scoreboard by league and week, with TeamID optionally adding a team.
 */
namespace CALMEDOR.Shared.Models
{
    public class MatchupScoreboardInputModel
    {
        public int LeagueID { get; set; }
        public int WeekNum { get; set; }
        public int TeamID { get; set; }

        /// <summary>
        /// The parameterless constructor leaves all three values at 0, so they must be set through
        /// the properties.
        /// </summary>
        public MatchupScoreboardInputModel()
        {

        }
        public MatchupScoreboardInputModel(int leagueID, int weekNum)
        {
            LeagueID = leagueID;
            WeekNum = weekNum;
        }
        public MatchupScoreboardInputModel(int leagueID, int weekNum, int teamID)
        {
            LeagueID = leagueID;
            WeekNum = weekNum;
            TeamID = teamID;
        }
    }
}

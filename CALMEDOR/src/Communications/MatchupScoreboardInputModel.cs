namespace CALMEDOR.Communications
{
    /// <summary>
    /// This is what is sent to the server when wanting to interact with the server for the
    /// matchup scoreboard
    /// </summary>
    public class MatchupScoreboardInputModel
    {
        /// <summary>
        /// TeamID stays 0 when the two-argument constructor is used.
        /// </summary>
        public string SessionID { get; set; }
        public int LeagueID { get; set; }
        public int WeekNum { get; set; }
        public int TeamID { get; set; }

        public MatchupScoreboardInputModel()
        {

        }

        /// <summary>
        /// Omits TeamID, which then remains 0.
        /// </summary>
        public MatchupScoreboardInputModel(
            int leagueID,
            int weekNum)
        {
            LeagueID = leagueID;
            WeekNum = weekNum;
        }
        /// <summary>
        /// Adds a team to the league and week pair.
        /// </summary>
        public MatchupScoreboardInputModel(
            int leagueID,
            int weekNum,
            int teamID)
        {
            LeagueID = leagueID;
            WeekNum = weekNum;
            TeamID = teamID;
        }
    }
}

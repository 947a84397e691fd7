/*
 * Identifies one team's roster in a league for a given NFL week.
 */
namespace CALMEDOR.Communications
{
    public class TeamRosterInputModel
    {
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int NFLWeek { get; set; }

        public bool SuperflexLeague { get; set; }

        /// <summary>
        /// SuperflexLeague stays false with this overload, so use the four-argument overload to set
        /// it.
        /// </summary>
        public TeamRosterInputModel(int leagueID, int teamID, int nflWeek)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            NFLWeek = nflWeek;  
        }

        public TeamRosterInputModel(int leagueID, int teamID, int nflWeek, bool superflexLeague)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            NFLWeek = nflWeek;
            SuperflexLeague = superflexLeague;
        }
    }
}

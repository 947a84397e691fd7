/*
 * Selects a team's roster for a league and NFL week.
 */
namespace CALMEDOR.Shared.Models
{
    public class TeamRosterInputModel
    {
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int NFLWeek { get; set; }
        public bool SuperflexLeague { get; set; }
        /// <summary>
        /// This constructor leaves SuperflexLeague false; use the four-argument overload when it
        /// must be true.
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

/*
 * Has the same league, team, week and superflex fields as the roster request, plus a PlayerID. The
 * only constructor requires all five values, so none is left at its default.
 */
namespace CALMEDOR.Shared.Models
{
    public class TeamRosterSwapInputModel
    {
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int NFLWeek { get; set; }
        public bool SuperflexLeague { get; set; }
        public string PlayerID { get; set; }
        public TeamRosterSwapInputModel(int leagueID, int teamID, int nflWeek, bool superflexLeague, string playerID)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            NFLWeek = nflWeek;
            SuperflexLeague = superflexLeague;
            PlayerID = playerID;
        }
    }
}

/*
 * Request payload naming a league, team, NFL week and player for a roster slot change.
 */
namespace CALMEDOR.Communications
{
    public class TeamRosterSwapInputModel
    {
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int NFLWeek { get; set; }
        public bool SuperflexLeague { get; set; }
        public string PlayerID { get; set; }

        public string StartingSlotLabel { get; set; }

        public TeamRosterSwapInputModel(int leagueID, int teamID, int nflWeek, bool superflexLeague, string playerID)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            NFLWeek = nflWeek;
            SuperflexLeague = superflexLeague;
            PlayerID = playerID;
            // StartingSlotLabel starts equal to the player ID, so assign it afterwards for any
            // other label.
            StartingSlotLabel = playerID;
        }
    }
}

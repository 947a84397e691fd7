/*
 * League request payload whose constructors each set a different subset: session and LTUID, a
 * league alone, a league and week, or league, team, week and transaction types. Fields a
 * constructor does not set stay null or zero, so callers must pick the overload that matches the
 * request.
 */
using System.Text.Json.Serialization;

namespace CALMEDOR.Communications
{
    public class LeagueInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int WeekNum { get; set; }
        public string TransactionTypes { get; set; }

        public LeagueInputModel(string sessionID, string ltuid)
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }

        public LeagueInputModel(int leagueID, int weekNum)
        {
            LeagueID = leagueID;    
            WeekNum = weekNum;
        }

        public LeagueInputModel(int leagueID)
        {
            LeagueID = leagueID;
        }

        public LeagueInputModel(int leagueID, int teamID, int weekNum, string transactionTypes)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            WeekNum = weekNum;
            TransactionTypes = transactionTypes;
        }
    }
}

/*
 * Request payload for a team's transactions in one league week, filtered by transaction types.
 * NFLSeason is not set by the constructor and stays zero unless assigned afterwards.
 */
using System.Text.Json.Serialization;

namespace CALMEDOR.Communications
{
    public class LeagueTransactionsInputModel
    {
        public string LTUID { get; set; }
        public string SessionID { get; set; }
        public int TeamID { get; set; }
        public int LeagueWeek { get; set; }
        public string TransactionTypes { get; set; }
        public int NFLSeason { get; set; }

        public LeagueTransactionsInputModel(string sessionID, string ltuid, int teamID, int leagueWeek, string transactionTypes)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            TeamID = teamID;
            LeagueWeek = leagueWeek;
            TransactionTypes = transactionTypes;
        }
    }
}

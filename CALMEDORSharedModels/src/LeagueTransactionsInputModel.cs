/*
 * Carries a session, an LTUID, a team, a league week and transaction types for a league
 * transactions request.
 */
namespace CALMEDOR.Shared.Models
{
    public class LeagueTransactionsInputModel
    {
        public string LTUID { get; set; }
        public string SessionID { get; set; }
        public int TeamID { get; set; }
        public int LeagueWeek { get; set; }
        public string TransactionTypes { get; set; }
        /// <summary>
        /// The constructor does not set NFLSeason, so it stays 0 unless assigned afterwards.
        /// </summary>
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

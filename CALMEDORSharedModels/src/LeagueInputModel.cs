/*
 * Holds league lookup parameters. Every constructor takes a league ID, and the longer ones add a
 * week, a team and transaction types.
 */
namespace CALMEDOR.Shared.Models
{
    public class LeagueInputModel
    {
        /// <summary>
        /// No constructor sets SessionID or LTUID, so both stay null unless assigned after
        /// construction.
        /// </summary>
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int WeekNum { get; set; }
        public string TransactionTypes { get; set; }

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

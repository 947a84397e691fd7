/*
 * Holds a renewal request keyed by SessionID. The short constructor gives only the session; the
 * long one adds the league, team, team name, credit transaction and net entry fee.
 */
namespace CALMEDOR.Shared.Models
{
    public class DynastyRenewalsInputModel
    {
        public string SessionID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int CreditTranID { get; set; }
        public decimal NetEntryFee { get; set; }
        public int SalePrice { get; set; }
        public int DynastyTeamForSaleID { get; set; }

        public DynastyRenewalsInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
        /// <summary>
        /// SalePrice and DynastyTeamForSaleID are set by neither constructor and stay 0 until
        /// assigned.
        /// </summary>
        public DynastyRenewalsInputModel(string sessionID, int leagueID, int teamID, string teamName, int creditTranID, decimal netEntryFee)
        {
            SessionID = sessionID;
            LeagueID = leagueID;
            TeamID = teamID;
            TeamName = teamName;
            CreditTranID = creditTranID;
            NetEntryFee = netEntryFee;
        }
    }
}

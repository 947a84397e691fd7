/*
 * Describes one team listed for sale as seen by a prospective buyer. It pairs the price and
 * deposit with the seller and with a result code and message saying whether this user may own the
 * team.
 */
using CALMEDOR.Pages;

namespace CALMEDOR.Communications
{
    public class DynastyTeamForSaleInfoVM
    {
        public int DynastyTeamForSaleID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int SalePrice { get; set; }
        public int SaleStatus { get; set; }
        public int DepositAmount { get; set; }
        public bool UserAllowedToOwnTeam { get; set; }
        public int SellingOwnerSiteUserID { get; set; }
        public string SellingOwnerSiteUserEmailAddress { get; set; }
        public int UserAllowedToOwnTeamResultCode { get; set; }
        public string UserAllowedToOwnTeamInfoMessage { get; set; }
    }
}

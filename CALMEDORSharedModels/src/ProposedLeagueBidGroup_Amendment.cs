/*
 * Each amendment row names a global bid group, a league and a player, and carries a bid amount and
 * a priority.
 */
namespace CALMEDOR.Shared.Models
{
    public class ProposedLeagueBidGroup_Ammendment
    {
        public int GlobalBidGroupsProposedLeagueBidGroupsAmmendmentID { get; set; }
        public int GlobalBidGroupID { get; set; }
        /// <summary>
        /// The AmmendmentTypeCodes constants below give the values 1 to 3 for this code.
        /// </summary>
        public int AmmendmentTypeCode { get; set; }
        public int LeagueID { get; set; }
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PositionCode { get; set; }
        public string NFLTeam { get; set; }
        public string PlayerName { get; set; }
        public int BidAmount { get; set; }
        public int Priority { get; set; }
    }
    public class AmmendmentTypeCodes
    {
        public const int AdjustBidAmount = 1;
        public const int SetDropPlayer = 2;
        public const int ExcludeFromBidGroupCreation = 3;
    }
}

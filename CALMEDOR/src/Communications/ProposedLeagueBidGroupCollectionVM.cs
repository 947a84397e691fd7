/*
 * Records a per-league change to a proposed bid group under a global bid group. Its type code
 * takes one of the AmmendmentTypeCodes constants: 1 adjusts the bid amount, 2 sets a drop player
 * and 3 excludes the league from bid group creation.
 */
namespace CALMEDOR.Communications
{
    public class ProposedLeagueBidGroup_Ammendment
    {
        public int GlobalBidGroupsProposedLeagueBidGroupsAmmendmentID { get; set; }

        public int GlobalBidGroupID { get; set; }

        public int AmmendmentTypeCode { get;  set; }

        public int LeagueID { get; set; }


        public string PlayerID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PositionCode { get; set; }

        public string NFLTeam { get; set; }

        public string PlayerName { get; set; }

        public int BidAmount { get; set; }

        public int Priority { get; set; }

        public ProposedLeagueBidGroup_Ammendment()
        {
        }
    }

    public class AmmendmentTypeCodes
    {
        public const int AdjustBidAmount = 1;

        public const int SetDropPlayer = 2;

        public const int ExcludeFromBidGroupCreation = 3;
    }

}

/*
 * One link row that ties a global bid group to a league bid group for a given league, team and NFL
 * week.
 */
namespace CALMEDOR.Shared.Models
{
    public class GlobalBidGroupLeagueBidGroup
    {
        public int GlobalBidGroupLeagueBidGroupID { get; set; }
        public int GlobalBidGroupID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int NFLWeek { get; set; }
        public int BidGroupID { get; set; }
    }
}

/*
 * Snapshots a proposed league bid group's league ID and exclusion flag, so plbg and its Team must
 * be non-null.
 */
namespace CALMEDOR.Shared.Models
{
    public class ProposedLeagueBidGroupOriginalValue
    {
        public int LeagueID { get; set; }
        public bool ExcludeFromBidGroupCreation { get; set; }
        public ProposedLeagueBidGroupOriginalValue(ProposedLeagueBidGroup plbg)
        {
            LeagueID = plbg.Team.LeagueID;
            ExcludeFromBidGroupCreation = plbg.ExcludeFromBidGroupCreation;
        }
    }
}

/*
 * Snapshots a proposed league bid group's league ID and exclusion flag at construction. Both
 * fields are value copies, so later edits to the group leave them unchanged.
 */
namespace CALMEDOR.Communications
{
    public class ProposedLeagueBidGroupOriginalValue
    {

        public int LeagueID { get; set; }

        public bool ExcludeFromBidGroupCreation { get; set; }

        public ProposedLeagueBidGroupOriginalValue(ProposedLeagueBidGroup plbg)
        {
            // Requires plbg and its Team to be non-null.
            LeagueID = plbg.Team.LeagueID;

            ExcludeFromBidGroupCreation = plbg.ExcludeFromBidGroupCreation;
        }
    }
}

/*
 * Describes a bid group to delete, along with the global bid group it came from and how many
 * league bid groups link to that group.
 */
namespace CALMEDOR.Shared.Models
{
    public class DeleteBidGroupVM
    {
        public int BidGroupID { get; set; }
        public bool CreatedFromGlobalBidGroup { get; set; }
        public int GlobalBidGroupID { get; set; }
        public string GlobalBidGroupRef { get; set; }
        public int NumberOfLeagueBidGroupsLinkedToGlobalBidGroup { get; set; }
    }
}

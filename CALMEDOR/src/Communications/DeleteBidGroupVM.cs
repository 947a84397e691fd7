/*
 * Describes a bid group to be deleted and, if it was created from a global bid group, that group's
 * ID, reference and linked league bid group count.
 */
namespace CALMEDOR.Communications
{
    public class DeleteBidGroupVM
    {
        public int BidGroupID { get; set; }
        public bool CreatedFromGlobalBidGroup { get; set; }
        public int GlobalBidGroupID { get; set; }
        public string GlobalBidGroupRef { get; set; }

        /// <summary>
        /// Can be zero
        /// </summary>
        public int NumberOfLeagueBidGroupsLinkedToGlobalBidGroup { get; set; }

    }
}

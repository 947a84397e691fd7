/*
 * Reason codes recorded when a proposed league bid group is validated: 0 means no check was run, 1
 * means valid, and each other value names one way a proposal fails.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Codes about the requested player and the bid amount run from 2 to 6, while the drop-player
    /// code stands apart at 100.
    /// </summary>
    public class ProposedLeagueBidGroupValidationReasonCode
    {
        /// <summary>
        /// 0
        /// </summary>
        public const int NoValidationPerformed = 0;

        /// <summary>
        /// 1
        /// </summary>
        public const int Valid = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int RequestedPlayerIsNotAFreeAgentInThisLeague = 2;
        /// <summary>
        /// 3
        /// </summary>
        public const int RequestedPlayerDroppedThisWeek = 3;
        /// <summary>
        /// 4
        /// </summary>
        public const int RequestedPlayerPlaysBeforeFAABLocksThisWeek = 4;
        /// <summary>
        /// 5
        /// </summary>
        public const int RequestedSkilledPositionPlayerDroppedAfterWeek10 = 5;
        /// <summary>
        /// 6
        /// </summary>
        public const int BidAmountGreaterThanFAABBalance = 6;
        /// <summary>
        /// 100
        /// </summary>
        public const int DropPlayerIsNotOnYourRosterInThisLeague = 100;
    }
}

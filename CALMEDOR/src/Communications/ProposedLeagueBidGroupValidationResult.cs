namespace CALMEDOR.Communications
{
    /// <summary>
    /// This helps to fine grain the validation results. IF a bid group is invalid, we set the color of the plyer label row and display helpful text to the user.
    /// Note - if you the user removed the player, the validation process doesn't apply. However, generally single drop players will be invalid, and need fixing somehow.
    /// For the first release, the user has to remove the player either temporarily or permanently.
    /// </summary>
    public class ProposedLeagueBidGroupValidationResult
    {
        /// <summary>
        /// The parameterless constructor marks the result not valid and not yet checked, so a
        /// result that is never filled in counts as a failure.
        /// </summary>
        public bool IsValid { get; set; }

        public int ValidationReasonCode { get; set; }

        public ProposedLeagueBidGroupValidationResult()
        {
            IsValid = false;
            ValidationReasonCode = ProposedLeagueBidGroupValidationReasonCode.NoValidationPerformed;
        }

        /// <summary>
        /// For failures only: IsValid is always false whatever code is passed.
        /// </summary>
        public ProposedLeagueBidGroupValidationResult(int validationReasonCode)
        {
            IsValid = false;
            ValidationReasonCode = validationReasonCode;

        }

        public ProposedLeagueBidGroupValidationResult(bool isValid, int validationReasonCode)
        {
            IsValid = isValid;
            ValidationReasonCode = validationReasonCode;
        }

       
    }

    /// <summary>
    /// Reason codes for requested players start at 2; drop-player codes start at 100, so the two
    /// kinds never clash.
    /// </summary>
    public class ProposedLeagueBidGroupValidationReasonCode
    {
        public const int NoValidationPerformed = 0;

        public const int Valid = 1;

        public const int RequestedPlayerIsNotAFreeAgentInThisLeague = 2;

        public const int RequestedPlayerDroppedThisWeek = 3;

        public const int RequestedPlayerPlaysBeforeFAABLocksThisWeek = 4;

        public const int RequestedSkilledPositionPlayerDroppedAfterWeek10 = 5;

        public const int BidAmountGreaterThanFAABBalance = 6;

        public const int DropPlayerIsNotOnYourRosterInThisLeague = 100;
    }
}

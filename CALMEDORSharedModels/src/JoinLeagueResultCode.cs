namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Result codes returned by the join endpoint. The numbers are part of the wire contract, so
    /// existing values must not change.
    /// </summary>
    public class JoinLeagueResultCode
    {
        /// <summary>
        /// PRIMARY successful join conditions
        /// </summary>
        public const int JoinLeagueSuccessful = 1; //Complete Response Success

        /// <summary>
        /// PRIMARY join error conditions.
        /// </summary>
        public const int InvalidSessionID = 2;  //Complete Response Failure

        public const int FailedServerSideTotalPurchaseAmountValidation = 3; //Complete Response Failure

        /// <summary>
        /// code verification for insufficient funds in pmtMethod -- 
        /// then should ask user to make a manual deposit from client - not from partner site
        /// </summary>
        public const int InsufficientFundsInUserAccount = 4; //Complete Response Failure

        /// <summary>
        /// code validation if CoManagerMethod used on Partner Site - general validation.
        /// </summary>
        public const int CoManagerDetailsMissing = 5; //Complete Response Failure

        /// <summary>
        /// Possible strike and retry scenario error condition
        /// </summary>
        public const int TeamAssignmentFailed = 6; //CompleteResponseFailure

        /// <summary>
        /// Should not get trapped in an infinite attempt scenario as they won't be able to assign a team to the league they are 
        /// in the geofence edge. Must allow the choice of alternative league if Geofence got them.
        /// </summary>
        public const int Geoblocked = 7;  //Complete Response Failure

        /// <summary>
        /// error passed back from within TransactionsPosting services
        /// </summary>
        public const int ErrorCreatingPurchase = 90; //Complete response Failure

    }

}

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// collection of enumerated codes for mobile withdrawal requests
    /// </summary>
    public class TranStatus
    {
        /// <summary>
        /// the status of the player's payment (not yet received by FF)
        /// </summary>
        public const int Pending = 1;

        /// <summary>
        /// the status that indicates the payment was sent from FF to the user. once a
        /// payment is changed to this value, admin will never change it back to Pending
        /// by design.
        /// </summary>
        public const int Completed = 2;


        /// <summary>
        /// the status of a credit transaction.
        /// </summary>
        public const int Credit = 3;
    }
}

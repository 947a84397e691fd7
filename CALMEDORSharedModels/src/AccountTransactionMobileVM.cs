namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Transaction row sent pre-formatted; the date, amount and balance are strings, so no
    /// arithmetic or sorting by value happens here.
    /// </summary>
    public class AccountTransactionMobileVM
    {
        /// <summary>
        /// the date of the transaction
        /// </summary>
        public string TransactionDate { get; set; }

        /// <summary>
        /// the description of the transaction
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// the amount of the transaction
        /// </summary>
        public string Amount { get; set; }

        /// <summary>
        /// derived - returns "Credit Added" or the value of the Amount property
        /// </summary>
        public string AmountDescription
        {
            get
            {
                // The comparison is exact and case-sensitive; any other Status, null included,
                // shows the raw Amount.
                return this.Status == "Credit Added" ? "Credit Added" : this.Amount;
            }
        }

        /// <summary>
        /// the account balance after the transaction
        /// </summary>                
        public string AccountBalance { get; set; }

        /// <summary>
        /// the status of the transaction
        /// </summary>
        public string Status { get; set; }

        public AccountTransactionMobileVM()
        {

        }
    }
}

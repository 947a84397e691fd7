namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for PayDynastyFutureSeasonDeposit API
    /// </summary>
    public class PayDynastyFutureSeasonDepositInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }

        /// <summary>
        /// Parameter order is session first, then account, unlike several sibling models that take
        /// ltuid first.
        /// </summary>
        public PayDynastyFutureSeasonDepositInputModel(string sessionID, string ltuid)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }
    }
}

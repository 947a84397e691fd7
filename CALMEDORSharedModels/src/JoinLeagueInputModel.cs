namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Body for the join-league call. The parameterless constructor is kept for JSON
    /// deserialization.
    /// </summary>
    public class JoinLeagueInputModel
    {
        public string SessionID { get; set; }

        public int LeagueID { get; set; }

        public string TeamName { get; set; }

        //Co Manager Info
        public bool CoManager { get; set; }

        public string CoManagerName { get; set; }

        public string CoManagerEmail { get; set; }

        public bool CoManagerAtVegasDraft { get; set; } //this isn't being supplied by any of the clients currently. Don't believe this is needed and also can't be supplied by CALMEDORMobile.

        /// <summary>
        /// returned to COSMO SQL on Response for JoinLeague EndPoint
        /// </summary>
        public bool DepositPaymentOnly { get; set; }//help know that this is payment for deposit only - for purchase events as well.

        /// <summary>
        /// validation purposes server side for payment amount and this apples to team purchases - not to Super Chop or Playoff Challenge contests
        /// </summary>
        public int PurchaseTotal { get; set; }  // should be able to determine from paymentMethod and PaymentMethodID for display of associated payment methdo

        /// <summary>
        /// manual code entry by user applied to purchase
        /// </summary>
        public string ManualPromoCodeApplied { get; set; }

        public JoinLeagueInputModel()
        {

        }

        /// <summary>
        /// Arguments are taken in the same order as the properties.
        /// </summary>
        public JoinLeagueInputModel(string sessionID, int leagueID, string teamName, bool coManager, string coManagerName, string coManagerEmail, bool coManagerAtVegasDraft, bool depositPaymentOnly, int purchaseTotal, string manualPromoCodeApplied)
        {
            this.SessionID = sessionID;
            this.LeagueID = leagueID;
            this.TeamName = teamName;
            this.CoManager = coManager;
            this.CoManagerName = coManagerName;
            this.CoManagerEmail = coManagerEmail;
            this.CoManagerAtVegasDraft = coManagerAtVegasDraft;
            this.DepositPaymentOnly = depositPaymentOnly;
            this.PurchaseTotal = purchaseTotal;
            this.ManualPromoCodeApplied = manualPromoCodeApplied;
        }
    }
}

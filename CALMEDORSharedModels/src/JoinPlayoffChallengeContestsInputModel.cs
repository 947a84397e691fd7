namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Joiing Dynasty teams from Registration App, not regular contests (League Join Request)
    /// </summary>
    public class JoinPlayoffChallengeContestsInputModel
    {
        public string SessionID { get; set; }

        public bool DRContestsPurchase { get; set; }

        

        public int NumberOf200DollarTeamsToPurchase { get; set; }

        public int NumberOf35DollarTeamsToPurchase { get; set; }

        public string TeamName { get; set; }  //never used

        //Co Manager Info
        public bool CoManager { get; set; }

        public string CoManagerName { get; set; }

        public string CoManagerEmail { get; set; }

        /// <summary>
        /// validation purposes server side
        /// </summary>
        public int PurchaseTotal { get; set; }  // should be able to determine from paymentMethod and PaymentMethodID for display of associated payment method

        /// <summary>
        /// manual code entry by user applied to purchase
        /// </summary>
        public string ManualPromoCodeApplied { get; set; }

        public JoinPlayoffChallengeContestsInputModel()
        {

        }
        /// <summary>
        /// Arguments are taken in the same order as the properties.
        /// </summary>
        public JoinPlayoffChallengeContestsInputModel(string sessionID, bool drContestsPurchase, int numberOf200DollarTeamsToPurchase,  int numberOf35DollarTeamsToPurchase, string teamName, bool coManager, string coManagerName, string coManagerEmail, int purchaseTotal, string manualPromoCodeApplied)
        {
            this.SessionID = sessionID;
            this.DRContestsPurchase = drContestsPurchase;
            this.NumberOf200DollarTeamsToPurchase = numberOf200DollarTeamsToPurchase;
            this.NumberOf35DollarTeamsToPurchase = numberOf35DollarTeamsToPurchase;
            this.TeamName = teamName;
            this.CoManager = coManager;
            this.CoManagerName = coManagerName;
            this.CoManagerEmail = coManagerEmail;
            this.PurchaseTotal = purchaseTotal; 
            this.ManualPromoCodeApplied = manualPromoCodeApplied;
           
        }
    }
}

using System;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Request to check a manually entered promo code against one league.
    /// </summary>
    public class PromoCodeValidationInputModel
    {
        public string SessionID { get; set; }

        public int LeagueID { get; set; }

        public string PromoCode { get; set; }  //code user manualy to test

        public string OtherPromoCodeOnPurchase { get; set; }   //each tile has 1 or more ONE PRomoCode is manually applelicalbe

        public int DynastyTeamForSalePurchaseRequestID { get; set; }

        /// <summary>
        /// OtherPromoCodeOnPurchase and DynastyTeamForSalePurchaseRequestID are not set here, so
        /// they stay null and 0 unless assigned.
        /// </summary>
        public PromoCodeValidationInputModel(string sessionID, int leagueID, string promoCode)
        {
            this.SessionID = sessionID;
            this.LeagueID = leagueID;
            this.PromoCode = promoCode;
        }
    }

    /// <summary>
    /// what we need for client validation
    /// </summary>
    public class PromoCodeValidationResponse
    {
        public string PromoCode { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        /// What is the "discounted price"; that has been provided for in the database; that will be sent to transPosting
        /// and the user no longer will have to provided the PromoCode after use of a valid one. Will be retrieved from DB in
        /// /CALMEDOROfferCodes POST (single call to Response Action)
        /// </summary>
        public decimal PromoPrice { get; set; }

        public string InvalidReason { get; set; }

        /// <summary>
        /// last good value client has
        /// </summary>
        public decimal LeaguePriceWithPromoCodeApplied { get; set; }

        public decimal AmountToReduceLeaguePriceWithPromoCodeApplied { get; set; }

        public string PromoCodeDescription { get; set; }
    }
}

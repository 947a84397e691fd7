/*
 * Models a buyer's request to purchase a listed team. It carries owner and buyer identity, the
 * price parts, and promo code details. The promo code is the only observable member. The computed
 * price and layout properties read it on each get to decide what the buyer pays and which section
 * of the form is shown. Change notification is raised only for PromoCode itself, not for the
 * properties derived from it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;

namespace CALMEDOR.Communications
{
    public partial class DynastyTeamForSalePurchaseRequest : ObservableObject 
    {
        public int DynastyTeamForSalePurchaseRequestID { get; set; }
        public int DynastyTeamForSaleID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int CurrentOwnerSiteUserID   { get; set; }
        public string CurrentOwnerEmailAddress { get; set; }
        public string CurrentOwnerFirstName { get; set; }
        public string CurrentOwnerLastName { get; set; }
        public string CurrentOwnerNickname { get; set; }
        public int SalePrice { get; set; }
        public int DepositAmount { get; set; }
        public DateTime PurchaseRequestDateTime { get; set; }
        public int PurchasingSiteUserID { get; set; }
        public string PurchasingSiteUserEmailAddress { get; set; }
        public string PurchasingSiteUserFirstName { get; set; }
        public string PurchasingSiteUserLastName { get; set; }
        public string PurchasingSiteUserNickname { get; set; }

        /// <summary>
        /// The toolkit generates a public PromoCode property from this field.
        /// </summary>
        [ObservableProperty]
        public string promoCode;
        public string PromoCodeDescription { get; set; }
        public int PromoPrice { get; set; }
        public int PromoCodeType { get; set; }
        public int PromoCodeAmount { get; set; }
        public decimal AmountToReduceLeaguePriceWithPromoCodeApplied { get; set; }
        /// <summary>
        /// The integers are summed before conversion to decimal. Without a promo code, SalePrice
        /// 100 plus DepositAmount 20 gives 120. Any non-blank promo code replaces SalePrice with
        /// PromoPrice. PromoPrice 50 gives 70, and PromoPrice -30 gives -10, which is clamped to 0.
        /// The clamp applies only on the promo path.
        /// </summary>
        public decimal BuyersPurchasePrice {
            get
            {
                decimal Results = Convert.ToDecimal(SalePrice + DepositAmount);
                if ((this.PromoCode ?? string.Empty).Trim() != string.Empty)
                {
                    Results = Convert.ToDecimal(PromoPrice + DepositAmount);
                    if (Results < 0)
                    {
                        Results = 0;
                    }
                }
                return Results;
            }
        }

        /// <summary>
        /// The seller's amount ignores any promo code. It is always SalePrice plus DepositAmount,
        /// so with a promo it can exceed what the buyer pays.
        /// </summary>
        public decimal AmountReturnedToSeller
        {
            get
            {
                return Convert.ToDecimal(SalePrice + DepositAmount);
            }
        }

        /// <summary>
        /// A null, empty or whitespace-only code counts as no code. This is the exact inverse of
        /// ShowEnterManualPromoCodeSection.
        /// </summary>
        public bool ShowPromoCodeAppliedSection
        {
            get
            {
                return string.IsNullOrEmpty((this.PromoCode ?? string.Empty).Trim()) ? false : true;
            }
        }

        /// <summary>
        /// This row is 40 high when a code is present and collapses to 0 otherwise, mirroring
        /// EnterPromoCodeRowHeight so only one row takes space.
        /// </summary>
        public int AppliedPromoCodeDetailsRowHeight
        {
            get
            {
                if (string.IsNullOrEmpty((this.PromoCode ?? string.Empty).Trim()))
                {
                    return 0;
                }
                return 40;
            }
        }

        public bool ShowEnterManualPromoCodeSection
        {
            get
            {
                return string.IsNullOrEmpty((this.PromoCode ?? string.Empty).Trim()) ? true : false;
            }
        }

        /// <summary>
        /// The manual-entry row is 40 high only while no non-blank code exists.
        /// </summary>
        public int EnterPromoCodeRowHeight
        {
            get
            {
                if (!string.IsNullOrEmpty((this.PromoCode ?? string.Empty).Trim()))
                {
                    return 0;
                }
                return 40;
            }
        }
    }
}

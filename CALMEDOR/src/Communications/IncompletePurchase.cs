/*
 * Models an unfinished purchase and its league line items, with description text built for
 * display.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class IncompletePurchase : ObservableObject
    {
        public int PurchaseID { get; set; }

        public DateTime CreationDate { get; set; }

        public string LeaguesDescriptionForIncompletePurchases { get; set; }

        public decimal RemainingBalance { get; set; }

        public List<CALMEDORPurchaseLineItem> LineItems { get; set; }

        /// <summary>
        /// Appends the balance as HTML in whole currency units of the current culture, so 25.40
        /// gives "&lt;br/&gt;&lt;b&gt;Balance Due: $25&lt;/b&gt;" in US English.
        /// </summary>
        public string FullDescription { get { return LeaguesDescriptionForIncompletePurchases + "<br/><b>Balance Due: " + RemainingBalance.ToString("C0") + "</b>"; } }
    }

    public class CALMEDORPurchaseLineItem
    {
        public int LeagueID { get; set; }
        public int ItemCode { get; set; }
        public string ItemCodeDescription { get; set; }
        public string ItemDescription { get; set; }
        public decimal Price { get; set; }

        /// <summary>
        /// Joins the code description and the item description with one space.
        /// </summary>
        public string FullDescription { get { return ItemCodeDescription + " " + ItemDescription; } }
    }
}

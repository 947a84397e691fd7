/*
 * Holds one team's renewal state for this partial class and derives the labels and visibility
 * flags the renewal screen binds to. Most derived values depend on ListedForSale and on the period
 * flags copied in from the screen state. Four members are observable: listing state, listing ID,
 * extension request and deadline. Each setter notifies only its own property, so derived getters
 * are reread only when the view asks again.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace CALMEDOR.Communications
{
    public partial class DynastyTeamRenewalInfo : ObservableObject
    {

        public int PrimaryTeamOwnerSiteUserID { get; set; }
        public string DbID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int EntryFee { get; set; }
        public int NetEntryFee { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int RenewalDecisionCode { get; set; }
        public DateTime RenewalDecisionDateTime { get; set; }
        public DateTime FirstRoundPickDepositDateTime { get; set; }
        public int FirstRoundPickDepositAccountTranID { get; set; }
        public int FirstRoundPickDepositAmount { get; set; }
        public int CreditTranIDUsedToPay { get; set; }

        /// <summary>
        /// A credit payment takes priority. For example, CreditTranIDUsedToPay 5 with a deposit
        /// transaction ID of 7 gives "CR". "1st" appears only for a positive deposit transaction
        /// ID. When neither applies, the result is empty.
        /// </summary>
        public string DepositInfo
        {
            get
            {
                string Results = string.Empty;

                if (CreditTranIDUsedToPay != 0)
                {
                    Results = "CR";
                }
                else if (FirstRoundPickDepositAccountTranID != 0 && FirstRoundPickDepositAccountTranID > 0)
                {
                    Results = "1st";
                }

                return Results;
            }

        }
        public int SalePrice { get; set; }
        public bool RenewalExtensionPeriodOpen { get; set; }
        /// <summary>
        /// Generated observable properties: ListedForSale, DynastyTeamForSaleID,
        /// RenewalExtensionRequested and RenewalDeadlineDate.
        /// </summary>
        [ObservableProperty]
        public bool listedForSale;

        [ObservableProperty]
        public int dynastyTeamForSaleID;

        [ObservableProperty]
        public bool renewalExtensionRequested;

        [ObservableProperty]
        public DateTime renewalDeadlineDate;

        public bool AllowRenewal { get; set; }
        /// <summary>
        /// The deadline is shown only for teams not listed for sale.
        /// </summary>
        public bool ShowRenewalDeadline
        {
            get
            {
                if (ListedForSale)
                {
                    return false;
                }

                return true;
            }
        }

        public string RenewalDeadlineDetails
        {
            get
            {
                if (ListedForSale)
                {
                    return string.Empty;
                }
                // "MMM dd, yyyy" uses the current culture's month abbreviation and pads the day to
                // two digits.
                return this.RenewalDeadlineDate.ToString("MMM dd, yyyy");
            }
        }

        /// <summary>
        /// Checks run in order: a listed team or an already requested extension hides the button
        /// before the period flag is consulted. All three conditions must allow it.
        /// </summary>
        public bool ShowRequestExtensionButton
        {
            get
            {
                if (ListedForSale)
                {
                    return false;
                }

                if (RenewalExtensionRequested)
                {
                    return false;
                }

                return RenewalExtensionPeriodOpen ? true : false;
            }
        }

        public bool RenewTeam { get; set; }
        public bool OrphanPeriodOpen { get; set; }
        public bool FSBOListingPeriodOpen { get; set; }

        /// <summary>
        /// Visibility depends only on the orphan period. The listing state affects just the label.
        /// </summary>
        public bool ShowOrphanButton
        {
            get
            {
                if (OrphanPeriodOpen)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// While the orphan period is open, a listed team shows "Unorphan" and an unlisted one
        /// shows "Orphan". When the period is closed, the label is empty in both cases.
        /// </summary>
        public string OrphanButtonLabel
        {
            get
            {
                if (ListedForSale)
                {
                    if (OrphanPeriodOpen)
                    {
                        return "Unorphan";
                    }
                    return string.Empty;
                }

                if (OrphanPeriodOpen)
                {
                    return "Orphan";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// ListedForSale decides the orphan-list wording as well: a listed team reads "Orphaned",
        /// any other reads "Not Renewed".
        /// </summary>
        public string OrphanStatus
        {
            get
            {
                if (ListedForSale)
                {
                    return "Orphaned";
                }
                return "Not Renewed";
            }
        }

        /// <summary>
        /// A listed team with SalePrice 250 reads "Listed for Sale ($250)". The price is shown as a
        /// whole number, not formatted as currency.
        /// </summary>
        public string RenewedTeamStatus
        {
            get 
            { 
                if (ListedForSale == false)
                { 
                    return "Renewed";               
                }
                else
                {
                    return "Listed for Sale ($" + SalePrice.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Editing the price requires both a listed team and an open listing period.
        /// </summary>
        public bool ShowEditListPriceButton
        {
            get 
            {
                if (ListedForSale && FSBOListingPeriodOpen)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

    }
}

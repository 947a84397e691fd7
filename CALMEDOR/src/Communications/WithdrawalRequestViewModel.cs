/*
 * Data for the withdrawal request form: whether withdrawals are allowed, the user's postal
 * address, the eligible amount, the available withdrawal types, the form content blocks and the
 * lookup lists. The constructor sets the strings to empty and creates every list, so a fresh
 * instance has no nulls except in values assigned later. PopulateWithdrawalTypesAsLookup is meant
 * to run after WithdrawalTypesAvailable is filled, and it copies those types into
 * WithdrawalTypesAsLookup.
 */
using System.Collections.Generic;
using CALMEDOR;

namespace CALMEDOR.Communications
{
    public class WithdrawalRequestViewModel
    {
        public bool AllowWithdrawals
        {
            get;
            set;
        }

        public string UserAddress1
        {
            get;
            set;
        }

        public string UserAddress2
        {
            get;
            set;
        }

        public string UserCity
        {
            get;
            set;
        }

        public string UserState
        {
            get;
            set;
        }

        public string UserCountry
        {
            get;
            set;
        }

        public string UserZip
        {
            get;
            set;
        }

        public decimal AmountEligibleForWithdrawal
        {
            get;
            set;
        }

        public List<WithdrawalType> WithdrawalTypesAvailable
        {
            get;
            set;
        }

        public List<CALMEDORFormContent> MobileFormContent
        {
            get;
            set;
        }

        public List<Lookup> States
        {
            get;
            set;
        }

        public List<Lookup> Countries
        {
            get;
            set;
        }
        public List<Lookup> WithdrawalTypesAsLookup
        {
            get;
            set;
        }

        /// <summary>
        /// Appends one Lookup per type in list order, ignoring SortOrder. For TypeID 3 with label
        /// L, it passes (3, 3, L, "3", empty string, true). The target list is not cleared, so a
        /// second call adds duplicates. If WithdrawalTypesAvailable has been set to null, the
        /// foreach throws.
        /// </summary>
        public void PopulateWithdrawalTypesAsLookup()
        {
            foreach (WithdrawalType wdt in this.WithdrawalTypesAvailable)
            {
                Lookup l = new Lookup(wdt.TypeID, wdt.TypeID, wdt.Label, wdt.TypeID.ToString(),string.Empty, true);
                this.WithdrawalTypesAsLookup.Add(l);
            }
        }

        /// <summary>
        /// After this runs, only AllowWithdrawals (false) and AmountEligibleForWithdrawal (0) are
        /// left at their defaults, and nothing is null.
        /// </summary>
        public WithdrawalRequestViewModel()
        {
            this.UserAddress1 = string.Empty;
            this.UserAddress2 = string.Empty;
            this.UserCity= string.Empty;
            this.UserState= string.Empty;
            this.UserCountry= string.Empty;
            this.UserZip = string.Empty;
            this.WithdrawalTypesAvailable = new List<WithdrawalType>();
            this.MobileFormContent = new List<CALMEDORFormContent>();
            this.States = new List<Lookup>();
            this.Countries = new List<Lookup>();
            this.WithdrawalTypesAsLookup = new List<Lookup>();
        }

    }

    public class WithdrawalType
    {
        public int TypeID
        {
            get;
            set;
        }

        public string Label
        {
            get;
            set;
        }

        /// <summary>
        /// PopulateWithdrawalTypesAsLookup does not read this value; callers must sort by it
        /// themselves if order matters.
        /// </summary>
        public int SortOrder
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One block of HTML belonging to a form section, identified by FormID and SectionID, with
    /// PreviewGroupID as a further grouping number.
    /// </summary>
    public class CALMEDORFormContent
    {
        public int FormContentID
        {
            get;
            set;
        }

        public int FormID
        {
            get;
            set;
        }

        public int SectionID
        {
            get;
            set;
        }

        public string SectionDescription
        {
            get;
            set;
        }
        public string HtmlContent { get; set; }

        public int PreviewGroupID { get; set; }

    }
}

/*
 * Request payloads for dynasty features: renewals, teams listed for sale, purchase requests and a
 * watch list. The for-sale model's main constructor joins each filter list into a colon-separated
 * string, and a second constructor chains to it to add a player search. The other constructors set
 * only the one or two IDs a request needs and leave the rest at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CALMEDOR.Communications
{
    /// <summary>
    /// Carries a team's renewal details. The one-argument constructor sets only the session,
    /// leaving the IDs and fee at zero, TeamName null and SalePrice at its zero default.
    /// </summary>
    public class DynastyRenewalsInputModel
    {
        public string SessionID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }   
        public string TeamName { get; set; }
        public int CreditTranID { get; set; }
        public decimal NetEntryFee { get; set; }
        public int SalePrice { get; set; } = 0;
        public int DynastyTeamForSaleID { get; set; }

        public DynastyRenewalsInputModel(string sessionID)
        {
            SessionID = sessionID; 
        }

        public DynastyRenewalsInputModel(string sessionID, int leagueID, int teamID, string teamName, int creditTranID, decimal netEntryFee)
        {
            SessionID = sessionID;
            LeagueID = leagueID;
            TeamID = teamID;
            TeamName = teamName;
            CreditTranID = creditTranID;
            NetEntryFee = netEntryFee;
        }
    }

    public class DynastyForSaleInputModel
    {
        public int SiteUserID { get; set; }

        public bool ShowWatchlistedTeamsOnly { get; set; }

        public bool GetRosteredPlayerPool { get; set; }

        public string SearchPlayerID { get; set; }

        public string LeagueTypeFilters { get; set; }

        public string EntryFeeFilters { get; set; }
        
        public string OtherFilters { get; set; }

        public int DynastyTeamForSaleID { get; set; }

		public int DynastyTeamForSalePurchaseRequestID { get; set; }

        public int LeagueID { get; set; } = 0;

		public string PromoCode { get; set; }

        /// <summary>
        /// Starts with the rostered player pool requested and an empty search, then joins each list
        /// with colons and no trailing separator. For example, ["A","B","C"] gives "A:B:C", one
        /// item gives just that item, and an empty list leaves the empty string. A null list throws
        /// when enumerated.
        /// </summary>
        public DynastyForSaleInputModel(int siteUserID, bool showWatchlistedTeamsOnly, List<string>leagueTypeFilters, List<string>entryFeeFilters, List<string>otherFilters)  
        {
            SiteUserID = siteUserID; 
            ShowWatchlistedTeamsOnly = showWatchlistedTeamsOnly;
            GetRosteredPlayerPool = true;
            SearchPlayerID = string.Empty;
            LeagueTypeFilters = string.Empty;
            EntryFeeFilters = string.Empty;
            OtherFilters = string.Empty;    
            // i counts from one, so a colon follows every item except the last, where i equals
            // Count.
            int i = 1; 
            foreach(string filter in leagueTypeFilters)
            {    
                LeagueTypeFilters = LeagueTypeFilters + filter;
                if(i < leagueTypeFilters.Count)
                {
                    LeagueTypeFilters = LeagueTypeFilters + ":";
                }
                i++;
            };
            // i is reset before each list so the last-item check compares against that list's own
            // Count.
            i = 1;
            foreach (string filter in entryFeeFilters)
            {
                EntryFeeFilters = EntryFeeFilters + filter;
                if(i < entryFeeFilters.Count)
                {
                    EntryFeeFilters = EntryFeeFilters + ":";
                }
                i++;
            }
            i = 1;
            foreach (string filter in otherFilters)
            {
                OtherFilters = OtherFilters + filter;
                if(i < otherFilters.Count)
                {
                    OtherFilters = OtherFilters + ":";
                }
                i++;
            }
        }

         /// <summary>
         /// Runs the filter-joining constructor first and then overrides two of its defaults: the
         /// rostered pool is switched off and the searched player is set.
         /// </summary>
         public DynastyForSaleInputModel(int siteUserID, bool showWatchlistedTeamsOnly, string searchPlayerID, List<string>leagueTypeFilters, List<string>entryFeeFilters, List<string>otherFilters): this(siteUserID, showWatchlistedTeamsOnly, leagueTypeFilters, entryFeeFilters, otherFilters)
        {
            GetRosteredPlayerPool = false;
            SearchPlayerID = searchPlayerID;
		}

		/// <summary>
		/// Sets only the user and listing IDs. The filter strings and SearchPlayerID stay null here
		/// rather than empty, and LeagueID keeps its zero default.
		/// </summary>
		public DynastyForSaleInputModel(int siteUserID, int dynastyTeamForSaleID)
		{
			SiteUserID = siteUserID;
			DynastyTeamForSaleID = dynastyTeamForSaleID;
		}

		/// <summary>
		/// Sets only the purchase request ID, so SiteUserID is zero and every string is null.
		/// </summary>
		public DynastyForSaleInputModel(int dynastyTeamForSalePurchaseRequestID)
		{
			DynastyTeamForSalePurchaseRequestID = dynastyTeamForSalePurchaseRequestID;
		}
	}

    public class DynastyWatchListInputModel
    {
        public int SiteUserID { get; set; }

        public int DynastyTeamForSaleID { get; set; }

        public DynastyWatchListInputModel(int SiteUserID, int DynastyTeamForSaleID) 
        { 
            // The parameters share the property names, so this. is needed to assign the properties
            // rather than assigning each parameter to itself.
            this.SiteUserID = SiteUserID;
            this.DynastyTeamForSaleID = DynastyTeamForSaleID;    
        }
        public DynastyWatchListInputModel(int SiteUserID) 
        {
            this.SiteUserID = SiteUserID;
        }
    }

    /// <summary>
    /// Names a purchase request and a team name, and its empty constructor leaves both for the
    /// caller to fill.
    /// </summary>
    public class DynastyTeamSalePurchaseInputModel
    {
        public string TeamName { get; set; }
        
        public int DynastyTeamForSalePurchaseRequestID { get; set; }

		public DynastyTeamSalePurchaseInputModel()
		{

		}
	}
}

/*
 * Packs a query about dynasty teams for sale into one request shape, with one constructor for each
 * use: a filtered listing, a player search, a single team, or a single purchase request. The
 * filter lists are flattened into colon-joined strings, so the request carries only scalar values.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class DynastyForSaleInputModel
    {
        public int SiteUserID { get; set; }
        public bool ShowWatchlistedTeamsOnly { get; set; }
        public bool GetRosteredPlayerPool { get; set;}
        public string SearchPlayerID { get; set; }
        public string LeagueTypeFilters { get; set; }
        public string EntryFeeFilters { get; set; }

        public int DynastyTeamForSaleID { get; set; }
        public int DynastyTeamForSalePurchaseRequestID { get; set; }
        public int LeagueID { get; set;}
        public string PromoCode { get; set; }

        /// <summary>
        /// Joins each list with ':' and adds no trailing separator, so ["A","B","C"] becomes
        /// "A:B:C". A one-item list gives just that item, an empty list leaves the empty string set
        /// above, and a null list throws at its foreach.
        /// </summary>
        public DynastyForSaleInputModel(int siteUserID, bool showWatchlistedTeamsOnly, List<string> leagueTypeFilters, List<string> entryFeeFilters)
        {
            SiteUserID = siteUserID;
            ShowWatchlistedTeamsOnly = showWatchlistedTeamsOnly;
            GetRosteredPlayerPool = true;
            SearchPlayerID = string.Empty;
            LeagueTypeFilters = string.Empty;
            EntryFeeFilters = string.Empty;
            // x is the position of the item being appended, starting at 1. The separator is added
            // only while x is below Count, so with three items it follows the first and second
            // items only.
            int x = 1;
            foreach (var filter in leagueTypeFilters)
            {
                LeagueTypeFilters += filter;
                if (x < leagueTypeFilters.Count)
                {
                    LeagueTypeFilters += ":";
                }
                x++;
            }
            x = 1;
            foreach (var filter in entryFeeFilters)
            {
                EntryFeeFilters += filter;
                if (x < entryFeeFilters.Count)
                {
                    EntryFeeFilters += ":";
                }
                x++;
            }
        }
        /// <summary>
        /// Runs the filter constructor first, then turns GetRosteredPlayerPool off and records the
        /// player to search for. These two assignments must follow the chained call, because the
        /// chained constructor sets GetRosteredPlayerPool to true and SearchPlayerID to empty.
        /// </summary>
        public DynastyForSaleInputModel(int siteUserID, bool showWatchlistedTeamsOnly, string searchPlayerID, List<string> leagueTypeFilters, List<string> entryFeeFilters) : this(siteUserID, showWatchlistedTeamsOnly, leagueTypeFilters, entryFeeFilters)
        {
            GetRosteredPlayerPool = false;
            SearchPlayerID = searchPlayerID;
        }
        /// <summary>
        /// Sets only the two IDs. The filter strings and SearchPlayerID stay null and
        /// GetRosteredPlayerPool stays false.
        /// </summary>
        public DynastyForSaleInputModel(int siteUserID, int dynastyTeamForSaleID)
        {
            SiteUserID = siteUserID;
            DynastyTeamForSaleID = dynastyTeamForSaleID;
        }
        public DynastyForSaleInputModel(int dynastyTeamForSalePurchaseRequestID)
        {
            DynastyTeamForSalePurchaseRequestID = dynastyTeamForSalePurchaseRequestID;
        }
    }
}

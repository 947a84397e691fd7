/*
 * Carries the filter, sort and paging choices for a free-agent page query. It also exposes a
 * serialized form of the position list, so the list can be sent as one string.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class FAABFAPageInputModel
    {
        public string LTUID { get; set; }
        public string SessionID { get; set; }
        public string PositionFilter { get; set; }
        public string NFLTeamFilter { get; set; }
        public string SearchText { get; set; }
        public string SortColumn { get; set; }
        public string SortOrder { get; set; }
        public int PageNumber { get; set; }
        public int BidGroupID { get; set; }
        public List<string> PositionListFilter { get; set; }
        /// <summary>
        /// Rebuilt on every read, so it reflects later changes to PositionListFilter. Items are
        /// joined with '|' and no trailing separator, so ["QB","WR","TE"] gives "QB|WR|TE". An
        /// empty list gives "", and a null list throws NullReferenceException.
        /// </summary>
        public string PositionListFilterSerialized {
            get
            {
                string posList = string.Empty;
                int x = 0;
                foreach(var position in PositionListFilter)
                {
                    // x is incremented before the check, so it equals the number of items already
                    // appended, and the separator is skipped after the last one.
                    x++;
                    posList += position;
                    if (x < PositionListFilter.Count)
                    {
                        posList += "|";
                    }
                }
                return posList;
            }
        }

        /// <summary>
        /// The list is stored by reference, not copied, so the caller's later edits show up in
        /// PositionListFilterSerialized.
        /// </summary>
        public FAABFAPageInputModel(string sessionID, string ltuid, string positionFilter, List<string> positionListFilter, string nflTeamFilter, string searchText,
            string sortColumn, string sortOrder, int pageNumber, int bidGroupID)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            PositionFilter = positionFilter;
            PositionListFilter = positionListFilter;
            NFLTeamFilter = nflTeamFilter;
            SearchText = searchText;
            SortColumn = sortColumn;
            SortOrder = sortOrder;
            PageNumber = pageNumber;
            BidGroupID = bidGroupID;
        }
    }
}

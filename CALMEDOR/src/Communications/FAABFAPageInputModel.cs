/*
 * Request payload for a filtered, sorted and paged list, carrying position, NFL team and text
 * filters plus sort column, order, page number and bid group. The position list is also exposed
 * joined with pipes through PositionListFilterSerialized, which is rebuilt from the current list
 * on every read.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{

    public class FAABFAPageInputModel
    {
        public string LTUID
        {
            get;
            set;
        }

        public string SessionID
        {
            get;
            set;
        }

        public string PositionFilter
        {
            get;
            set;
        }

        public List<string> PositionListFilter
        {
            get;
            set;
        }

        public string NFLTeamFilter
        {
            get;
            set;
        }

        public string SearchText
        {
            get;
            set;
        }

        public string SortColumn
        {
            get;
            set;
        }

        public string SortOrder
        {
            get;
            set;
        }

        public int PageNumber
        {
            get;
            set;
        }

        public int BidGroupID
		{
			get;
			set;
		}

		/// <summary>
		/// Joins the positions with "|" and no trailing separator, so ["QB","RB"] gives "QB|RB",
		/// one item gives it alone, and an empty list gives the empty string. i is incremented
		/// before the check, so the pipe is skipped once i reaches Count. PositionListFilter must
		/// be set, because enumerating a null list throws.
		/// </summary>
		public string PositionListFilterSerialized
        {
            get
            {
                string positionListFilter = String.Empty;  
                int i = 0;
                foreach (string p in PositionListFilter)
                {
                    i++;
                    positionListFilter = positionListFilter + p;
                    if(i < PositionListFilter.Count)
                    {
                        positionListFilter = positionListFilter + "|";
                    }
                }
                return positionListFilter;
            }
        }

        /// <summary>
        /// Keeps the list reference as passed, so later changes to that list appear in
        /// PositionListFilterSerialized.
        /// </summary>
        public FAABFAPageInputModel(string sessionID, string ltuid, string positionFilter, List<string> positionListFilter, string nflTeamFilter, string searchText, string sortColumn, string sortOrder, int pageNumber, int bidGroupID)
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

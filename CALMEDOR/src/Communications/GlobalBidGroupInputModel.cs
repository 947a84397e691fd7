/*
 * Request body for global bid group calls, with fields for filtered, sorted and paged lists, for a
 * single group by numeric ID or by reference, and for a group's requested and drop players. Each
 * constructor fills SessionID plus the fields it takes; everything else keeps its initializer, so
 * PrimaryPurposeCode stays 1 and GlobalBidGroupID stays 0 unless set.
 */
namespace CALMEDOR.Communications
{
    /// <summary>
    /// This is what is sent to the server when wanting to interact with the server for Global Bid Groups
    /// </summary>
    public class GlobalBidGroupInputModel
    {
        public string SessionID { get; set; } = default!;
        /// <summary>
        /// No constructor changes PrimaryPurposeCode; only an explicit assignment moves it off 1.
        /// </summary>
        public int PrimaryPurposeCode { get; set; } = 1;
        public int GlobalBidGroupID { get; set; } = 0;
        public string GlobalBidGroupRef { get; set; } = default!;
        public string? PositionFilter { get; set; } = default!;
        public string? NFLTeamFilter { get; set; } = default!;
        public string? SearchText { get; set; } = default!;
        public string? SortOrderColumn { get; set; } = default!;
        public string? SortDirection { get; set; } = default!;
        public int CurrentPageNumber { get; set; }
        /// <summary>
        /// LeagueID and these two flags are set by no constructor and default to 0 and false.
        /// </summary>
        public bool OrderByUsersSortOrder { get; set; }
        public bool HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers { get; set; }
        public int LeagueID { get; set; }

        // Global Bid Group Details
        public string PlayerID { get; set; } = default!;
        /// <summary>
        /// PlayerID, BidAmount, DropPlayerList and ExcludeFromBidGroupCreation are likewise filled
        /// only through their setters.
        /// </summary>
        public int BidAmount { get; set; }

        // Global Bid Group Requested Players
        public string DropPlayerList { get; set; } = default!;
        public bool ExcludeFromBidGroupCreation { get; set; }

        // Global Bid Group Update
        public string RequestedPlayers { get; set; } = default!;
        public string DropPlayers { get; set; } = default!;

        public GlobalBidGroupInputModel()
        {

        }

        public GlobalBidGroupInputModel(
            string sessionID)
        {
            SessionID = sessionID;
        }

        /// <summary>
        /// The compiler picks this overload or the next by the second argument's type: an int fills
        /// GlobalBidGroupID and leaves GlobalBidGroupRef null, a string fills the reference and
        /// leaves the ID at 0.
        /// </summary>
        public GlobalBidGroupInputModel(
            string sessionID,
            int globalBidGroupID)
        {
            SessionID = sessionID;
            GlobalBidGroupID = globalBidGroupID;
        }

        public GlobalBidGroupInputModel(
            string sessionID,
            string globalBidGroupRef)
        {
            SessionID = sessionID;
            GlobalBidGroupRef = globalBidGroupRef;
        }

        /// <summary>
        /// Six strings in a row, mapped strictly by position; for example the third argument
        /// becomes NFLTeamFilter, not SearchText.
        /// </summary>
        public GlobalBidGroupInputModel(
            string sessionID,
            string positionFilter,
            string nflTeamFilter,
            string searchText,
            string sortOrderColumn,
            string sortDirection,
            int currentPageNumber)
        {
            SessionID = sessionID;
            PositionFilter = positionFilter;
            NFLTeamFilter = nflTeamFilter;
            SearchText = searchText;
            SortOrderColumn = sortOrderColumn;
            SortDirection = sortDirection;
            CurrentPageNumber = currentPageNumber;
        }

        /// <summary>
        /// Copies the ID and both already-serialized player strings from the group; a null group
        /// throws NullReferenceException, and GlobalBidGroupRef is left null.
        /// </summary>
        public GlobalBidGroupInputModel(
            string sessionID,
            GlobalBidGroup globalBidGroup)
        {
            SessionID = sessionID;
            GlobalBidGroupID = globalBidGroup.GlobalBidGroupID;
            RequestedPlayers = globalBidGroup.RequestedPlayersSerializedForSaving;
            DropPlayers = globalBidGroup.DropPlayersSerializedForSaving;
        }
    }
}

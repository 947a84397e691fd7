/*
 * Request body for weekly and playoff challenge contest calls, built through one of nine
 * constructors that each fill a different subset of fields. Fields a constructor skips keep their
 * defaults: null for strings, 0 for PageNumber and false for the two flags. Several constructors
 * take three or more strings in a row, so the compiler cannot catch swapped arguments.
 */
namespace CALMEDOR.Communications
{
    /// <summary>
    /// This is what is sent to the server when wanting to interact with the server for the
    /// Weekly and Playoff Challenge Contests
    /// </summary>
    public class ChallengeContestInputModel
    {
        public string SessionID { get; set; } = default!;
        /// <summary>
        /// Of the three keys (SessionID, DbID, LTUID), only DbID is nullable; the one- and
        /// two-argument constructors leave it null.
        /// </summary>
        public string? DbID { get; set; } = default!;
        public string LTUID { get; set; } = default!;
        public string PositionCodeFilter { get; set; } = default!;
        public string? SearchTextFilter { get; set; } = default!;
        public string SortColumn { get; set; } = default!;
        public string SortDirection { get; set; } = default!;
        /// <summary>
        /// PageNumber stays 0 unless one of the paging constructors sets it.
        /// </summary>
        public int PageNumber { get; set; }
        public string PlayerID { get; set; } = default!;
        public string StartingPositionCategory { get; set; } = default!;
        public bool DivisionalRoundContest { get; set; }
        public bool PopulatePlayerPool { get; set; }
        /// <summary>
        /// No constructor sets these four import and export fields; callers assign them directly.
        /// DestinationLTUIDListForExport is a single string, so any list it carries must already be
        /// joined.
        /// </summary>
        public string? SourceLTUIDForImport { get; set; } = default!;
        public string? DestinationLTUIDForImport { get; set; } = default!;
        public string? SourceLTUIDForExport { get; set; } = default!;
        public string? DestinationLTUIDListForExport { get; set; } = default!;

        public ChallengeContestInputModel()
        {

        }

        /// <summary>
        /// Parameter order shifts between overloads: the one- and two-argument forms start with
        /// sessionID, every longer form starts with dbID. Example: (a, b) sets SessionID to a and
        /// LTUID to b, but (a, b, c) sets DbID to a, SessionID to b and LTUID to c.
        /// </summary>
        public ChallengeContestInputModel(
            string sessionID)
        {
            SessionID = sessionID;
        }


        public ChallengeContestInputModel(
            string sessionID,
            string ltuid)
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }

        /// <summary>
        /// Sets PopulatePlayerPool to false explicitly, which equals its default, so this overload
        /// builds the same object as the next one called with false.
        /// </summary>
        public ChallengeContestInputModel(
            string dbID,
            string sessionID,
            string ltuid)
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            PopulatePlayerPool = false;
        }

        /// <summary>
        /// Three strings plus a bool bind here; three strings plus a fourth string bind to the
        /// playerID overload instead.
        /// </summary>
        public ChallengeContestInputModel(
            string dbID,
            string sessionID,
            string ltuid,
            bool populatePlayerPool)
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            PopulatePlayerPool = populatePlayerPool;
        }

        /// <summary>
        /// Paging form that leaves DivisionalRoundContest false; the nine-argument form below also
        /// sets that flag.
        /// </summary>
        public ChallengeContestInputModel(
            string dbID,
            string sessionID,
            string ltuid,
            string positionCodeFilter,
            string searchTextFilter,
            string sortColumn,
            string sortDirection,
            int pageNumber)
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            PositionCodeFilter = positionCodeFilter;
            SearchTextFilter = searchTextFilter;
            SortColumn = sortColumn;
            SortDirection = sortDirection;
            PageNumber = pageNumber;
        }

        /// <summary>
        /// Differs from the four-string overload only by also setting StartingPositionCategory.
        /// </summary>
        public ChallengeContestInputModel(
            string dbID,
            string sessionID,
            string ltuid,
            string playerID,
            string startingPositionCategory)
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            PlayerID = playerID;
            StartingPositionCategory = startingPositionCategory;
        }

        public ChallengeContestInputModel(
            string dbID,
            string sessionID,
            string ltuid,
            string playerID)
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            PlayerID = playerID;
        }

        public ChallengeContestInputModel(
            string dbID,
            string sessionID,
            string ltuid,
            bool divisionalRoundContest,
            string positionCodeFilter,
            string searchTextFilter,
            string sortColumn,
            string sortDirection,
            int pageNumber)
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            DivisionalRoundContest = divisionalRoundContest;
            PositionCodeFilter = positionCodeFilter;
            SearchTextFilter = searchTextFilter;
            SortColumn = sortColumn;
            SortDirection = sortDirection;
            PageNumber = pageNumber;
        }
    }
}

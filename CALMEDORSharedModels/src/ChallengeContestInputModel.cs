/*
 * Gathers every parameter a challenge-contest request may use into one object, with constructor
 * overloads that each fill only the subset one kind of call needs. Properties an overload does not
 * set keep their defaults: null for strings, 0 for PageNumber, and false for the two flags.
 * Because every property is publicly settable, callers can start from the parameterless
 * constructor and assign fields directly. This is the only way to fill the four import and export
 * LTUID properties, since no constructor sets them.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for Challenge API
    /// </summary>
    public class ChallengeContestInputModel
    {
        public string SessionID { get; set; }
        public string DbID { get; set; }
        public string LTUID { get; set; }
        public string PositionCodeFilter { get; set; }
        public string SearchTextFilter { get; set; }
        public string SortColumn { get; set; }
        public string SortDirection { get; set; }
        /// <summary>
        /// Only the two filter overloads set this; every other construction leaves it at 0.
        /// </summary>
        public int PageNumber { get; set; }
        public string PlayerID { get; set; }
        public string StartingPositionCategory { get; set; }
        public bool DivisionalRoundContest { get; set; }
        public bool PopulatePlayerPool { get; set; }
        public string SourceLTUIDForImport { get; set; }
        public string DestinationLTUIDForImport { get; set; }
        public string SourceLTUIDForExport { get; set; }
        /// <summary>
        /// Held as a single string, not a collection type.
        /// </summary>
        public string DestinationLTUIDListForExport { get; set; }

        /// <summary>
        /// Leaves every property at its default, so the caller must assign whatever the request
        /// needs.
        /// </summary>
        public ChallengeContestInputModel() //use when need no params
        { }

        public ChallengeContestInputModel(string sessionID) //use when need no params except session
        {
            SessionID = sessionID;
        }

        /// <summary>
        /// Takes the session first, whereas the three-string overload below takes dbID first.
        /// Passing three strings to this shape therefore shifts every argument by one position.
        /// </summary>
        public ChallengeContestInputModel(string sessionID, string ltuid) //use when need no params except account
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }

        public ChallengeContestInputModel(string dbID, string sessionID, string ltuid) //use when need only account params
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            // Assigned explicitly although false is already the bool default, so this matches
            // calling the four-argument overload with false.
            PopulatePlayerPool = false;
        }

        public ChallengeContestInputModel(string dbID, string sessionID, string ltuid, bool populatePlayerPool) //use when need only account params and player pool
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            PopulatePlayerPool = populatePlayerPool;
        }

        public ChallengeContestInputModel(string dbID, string sessionID, string ltuid, string positionCodeFilter, string searchTextFilter, string sortColumn, string sortDirection, int pageNumber)  //use when need player pool filters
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
        /// Overload choice depends on the count of strings. Five strings select this one, and four
        /// select the remove-player overload, which leaves StartingPositionCategory null.
        /// </summary>
        public ChallengeContestInputModel(string dbID, string sessionID, string ltuid, string playerID, string startingPositionCategory) //use when need account and savePlayerSelectionRow params
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            PlayerID = playerID;
            StartingPositionCategory = startingPositionCategory;
        }

        public ChallengeContestInputModel(string dbID, string sessionID, string ltuid, string playerID) //use when need remove player
        {
            DbID = dbID;
            SessionID = sessionID;
            LTUID = ltuid;
            PlayerID = playerID;
        }

        /// <summary>
        /// Same as the eight-argument filter overload except for the bool inserted as the fourth
        /// argument. DivisionalRoundContest stays false unless this overload is used or the
        /// property is assigned.
        /// </summary>
        public ChallengeContestInputModel(string dbID, string sessionID, string ltuid, bool divisionalRoundContest, string positionCodeFilter, string searchTextFilter, string sortColumn, string sortDirection, int pageNumber) //use when need divisional round flag and player pool filters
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

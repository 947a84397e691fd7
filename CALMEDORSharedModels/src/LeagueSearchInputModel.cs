/*
 * Holds a session and string-typed filters for a league search; the three-argument constructor
 * sets only the ID and name filters.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for LeagueSearch API
    /// </summary>
    public class LeagueSearchInputModel
    {
        public string SessionID { get; set; }
        public string LeagueIDFilter { get; set; }
        public string LeagueNameFilter { get; set; }
        /// <summary>
        /// No constructor sets DraftingMethodFilter, LeagueTypeIDFilter or EntryFeeFilter, so they
        /// stay null unless assigned. Every filter is a string, even the ID and fee.
        /// </summary>
        public string DraftingMethodFilter { get; set; }
        public string LeagueTypeIDFilter { get; set; }
        public string EntryFeeFilter { get; set; }

        public LeagueSearchInputModel()
        { }

        public LeagueSearchInputModel(string sessionID, string leagueIDFilter, string leagueNameFilter)
        {
            SessionID = sessionID;
            LeagueIDFilter = leagueIDFilter;
            LeagueNameFilter = leagueNameFilter;
        }
    }
}

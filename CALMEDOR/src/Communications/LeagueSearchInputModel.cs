/*
 * Request body for a league search with optional text filters; ID, type and fee filters are
 * carried as strings rather than numbers.
 */
namespace CALMEDOR.Communications
{
    public class LeagueSearchInputModel
    {
        public string SessionID { get; set; } = default!;
        public string? LeagueIDFilter { get; set; } = default!;
        public string? LeagueNameFilter { get; set; } = default!;
        public string? DraftingMethodFilter { get; set; } = default!;
        public string? LeagueTypeIDFilter { get; set; } = default!;
        public string? EntryFeeFilter { get; set; } = default!;
        /// <summary>
        /// QueryMode is set by no constructor and defaults to 0.
        /// </summary>
        public int QueryMode { get; set; }

        public LeagueSearchInputModel() { }

        /// <summary>
        /// Leaves the drafting method, league type and entry fee filters null.
        /// </summary>
        public LeagueSearchInputModel(
            string sessionID,
            string leagueIDFilter,
            string leagueNameFilter)
        {
            SessionID = sessionID;
            LeagueIDFilter = leagueIDFilter;
            LeagueNameFilter = leagueNameFilter;
        }
    }
}

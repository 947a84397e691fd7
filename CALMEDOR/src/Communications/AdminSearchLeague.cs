/*
 * Holds one league row from an admin league search: IDs, league type, name, entry fee and draft
 * settings. It has no logic, and its string properties start as null despite the non-null
 * annotation.
 */
using System;

namespace CALMEDOR.Communications
{
    public class AdminSearchLeague
    {
        public string DbID { get; set; } = default!;
        public string Description { get; set; } = default!;
        public int LeagueID { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public string CALMEDORLeagueTypeDescription { get; set; } = default!;
        public string LeagueName { get; set; } = default!;
        public int EntryFee { get; set; }
        public DateTime DraftStartDateTime { get; set; }
        public string LeagueTimeZone { get; set; } = default!;
        public bool SlowDraft { get; set; }
        public int DraftPickTimeLimitSS { get; set; }
        public string DraftingMethod { get; set; } = default!;
    }
}

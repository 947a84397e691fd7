/*
 * Carries the whole lineup screen state for the mobile client: starter slots, bench and IR player
 * lists, league flags and IR limits, a games-locked flag, and dynasty pick summaries. The
 * constructor fills every list and PlayerTerminatedThisWeek with empty instances, so views can
 * enumerate and bind them before any data arrives.
 */
namespace CALMEDOR.Communications
{
    public class LineupViewModelForMobile
    {
        public bool TerminatorLeague { get; set; }
        public bool TerminatorDropPlayerRequired { get; set; }
        public RosteredPlayerViewModel PlayerTerminatedThisWeek { get; set; }
        public bool StartingLineupHasByeWeekPlayers { get; set; }
        public int TeamHasNonEligiblePlayersOnIRStatus { get; set; }
        public bool TeamHasTooManyPlayersOnIR { get; set; }
        public int MaxAllowedOnIR { get; set; }
        public List<StartingLineupSlotViewModel> Starters { get; set; }
        public List<RosteredPlayerViewModel> BenchPlayers { get; set; }
        public List<RosteredPlayerViewModel> InjuredReserves { get; set; }
        public List<string> DynastyDraftPicksSummary { get; set; }
        public bool AreGamesLocked { get; set; }
        public LineupViewModelForMobile() 
        {
            TerminatorLeague = false;
            TerminatorDropPlayerRequired = false;
            PlayerTerminatedThisWeek = new RosteredPlayerViewModel();
            Starters = new List<StartingLineupSlotViewModel>();
            BenchPlayers = new List<RosteredPlayerViewModel>();
            InjuredReserves = new List<RosteredPlayerViewModel>();
            DynastyDraftPicksSummary = new List<string>();
        }
    }
}

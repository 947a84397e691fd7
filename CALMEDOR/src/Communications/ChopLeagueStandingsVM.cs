/*
 * Splits a chop league's standings into alive and chopped teams. Both lists are created empty in
 * the constructor.
 */
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class ChopLeagueStandingsVM
    {
        public ChopLeagueStandingsVM()
        {
            AliveTeams = new List<AliveTeamStandingsRecord>();
            ChoppedTeams = new List<ChoppedTeamStandingsRecord>();
        }

        public List<AliveTeamStandingsRecord> AliveTeams { get; set; }
        public List<ChoppedTeamStandingsRecord> ChoppedTeams { get; set; }
    }
}

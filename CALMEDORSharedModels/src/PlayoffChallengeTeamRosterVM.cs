/*
 * Holds a team roster, created empty, together with a lock flag that starts false.
 */
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class PlayoffChallengeTeamRosterVM
    {
        public bool RostersLocked { get; set; }
        public List<CALMEDORChallengeRosteredPlayerVM> TeamRoster { get; set; }

        public PlayoffChallengeTeamRosterVM()
        {
            this.RostersLocked = false;
            this.TeamRoster = new List<CALMEDORChallengeRosteredPlayerVM>();
        }
    }
}

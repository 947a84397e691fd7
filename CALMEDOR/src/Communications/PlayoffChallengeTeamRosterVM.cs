/*
 * A team roster with a lock flag. The constructor sets RostersLocked to false and TeamRoster to an
 * empty list, so both are usable right away.
 */
namespace CALMEDOR.Communications
{
    public class PlayoffChallengeTeamRosterVM
    {
        public PlayoffChallengeTeamRosterVM()
        {
            RostersLocked = false;
            TeamRoster = new List<CALMEDORChallengeRosteredPlayerVM>();

        }
        public bool RostersLocked { get; set; }
        public List<CALMEDORChallengeRosteredPlayerVM> TeamRoster { get; set; }
    }
}

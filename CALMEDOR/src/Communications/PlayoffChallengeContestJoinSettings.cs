/*
 * Holds the ID of the league a playoff challenge join was started for, taken from a number or from
 * a league type category.
 */
namespace CALMEDOR.Communications
{
    public class PlayoffChallengeContestJoinSettings
    {
        public int JoinInitiatedForPlayoffChallengeLeagueID { get; set; }

        public PlayoffChallengeContestJoinSettings()
        {
            // Sets 0 explicitly, the same value the int would have by default.
            JoinInitiatedForPlayoffChallengeLeagueID = 0;
        }

        public PlayoffChallengeContestJoinSettings(CALMEDORLeagueTypeCategory category)
        {
            // A null category throws NullReferenceException here.
            JoinInitiatedForPlayoffChallengeLeagueID = category.PlayoffsContestLeagueID;
        }

        public PlayoffChallengeContestJoinSettings(int leagueID)
        {
            JoinInitiatedForPlayoffChallengeLeagueID = leagueID;
        }
    }
}

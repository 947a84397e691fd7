/*
 * Records which playoff challenge league a contest join started from, as a league ID that is
 * either passed in directly or taken from a league type category.
 */
namespace CALMEDOR.Shared.Models
{
    public class PlayoffChallengeContestJoinSettings
    {
        /// <summary>
        /// CALMEDORLeagueTypeCategory.PlayoffsContestLeagueID
        /// </summary>
        public int JoinInitiatedForPlayoffChallengeLeagueID { get; set; }
        public PlayoffChallengeContestJoinSettings()
        {
            JoinInitiatedForPlayoffChallengeLeagueID = 0; //PlayoffChallenge.LeagueID not specified
        }
        /// <summary>
        /// category must be non-null, and its PlayoffsContestLeagueID is copied unchanged.
        /// </summary>
        public PlayoffChallengeContestJoinSettings(CALMEDORLeagueTypeCategory category)
        {
            JoinInitiatedForPlayoffChallengeLeagueID = category.PlayoffsContestLeagueID;
        }
        public PlayoffChallengeContestJoinSettings(int leagueID)
        {
            JoinInitiatedForPlayoffChallengeLeagueID = leagueID;
        }
    }
}

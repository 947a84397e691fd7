/*
 * Bundles a session with contest type and leaderboard type strings for a leaderboard request; the
 * only constructor requires all three values.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for Contest Leaderboard API
    /// </summary>
    public class ContestLeaderboardInputModel
    {

        public string SessionID { get; set; }
        public string ContestType { get; set; }
        public string LeaderboardType { get; set; }

        public ContestLeaderboardInputModel(string sessionID, string contestType, string leaderboardType)
        {
            SessionID = sessionID;
            ContestType = contestType;
            LeaderboardType = leaderboardType;
        }

    }
}

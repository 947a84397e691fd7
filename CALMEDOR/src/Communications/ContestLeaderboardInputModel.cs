/*
 * Request payload naming the session and which contest type and leaderboard type to fetch, all set
 * together by its single constructor.
 */
namespace CALMEDOR.Communications
{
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

/*
 * Selects a weekly challenge scoreboard by week, with ViewingTeamID naming the team it is viewed
 * from. The parameterless constructor leaves strings null and numbers at 0.
 */
namespace CALMEDOR.Shared.Models
{
    public class WeeklyChallengeScoreboardInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public int WeekNum { get; set; }
        public int ViewingTeamID { get; set; }

        public WeeklyChallengeScoreboardInputModel()
        {

        }
        public WeeklyChallengeScoreboardInputModel(string sessionID, string ltuid, int weekNum, int viewingTeamID)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            WeekNum = weekNum;
            ViewingTeamID = viewingTeamID;
        }
    }
}

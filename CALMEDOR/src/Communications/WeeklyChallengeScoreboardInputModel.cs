namespace CALMEDOR.Communications
{
    /// <summary>
    /// This is what is sent to the server when wanting to interact with the server for the
    /// weekly challenge scoreboard
    /// </summary>
    public class WeeklyChallengeScoreboardInputModel
    {
        /// <summary>
        /// SessionID and LTUID have no default, so the parameterless constructor leaves them null
        /// until they are assigned.
        /// </summary>
        public string SessionID { get; set; } = default!;
        public string LTUID { get; set; } = default!;
        public int WeekNum { get; set; }
        public int ViewingTeamID { get; set; }
        
        /// <summary>
        /// Kept for serializers that create the object before setting its properties.
        /// </summary>
        public WeeklyChallengeScoreboardInputModel() { }


        public WeeklyChallengeScoreboardInputModel(
            string sessionID,
            string ltuid,
            int weekNum,
            int viewingTeamID)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            WeekNum = weekNum;
            ViewingTeamID = viewingTeamID;
        }
    }
}

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for LeaguePlayoffsInput
    /// </summary>
    public class LeaguePlayoffsInputModel
    {
        public string LTUID { get; set; }
        public string SessionID { get; set; }

        /// <summary>
        /// Account id first, then session.
        /// </summary>
        public LeaguePlayoffsInputModel(string ltuid, string sessionID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }
    }
}

namespace CALMEDOR.Communications
{
    /// <summary>
    /// Used to get the playoff matchups for a league
    /// </summary>
    public class LeaguePlayoffsInputModel
    {
        public string LTUID { get; set; } = default!;
        public string SessionID { get; set; } = default!;

        /// <summary>
        /// The only constructor takes ltuid before sessionID, so arguments of the same type can be
        /// swapped without a compile error.
        /// </summary>
        public LeaguePlayoffsInputModel(
            string ltuid,
            string sessionID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }
    }
}

/*
 * Request payload identifying the session and LTUID, both set by its only constructor.
 */
namespace CALMEDOR.Communications
{
    public class LeagueDetailsInputModel
    {
        public string SessionID { get; set; }

        public string LTUID { get; set; }

        public LeagueDetailsInputModel(string sessionID, string ltuid)
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }
    }
}

/*
 * Identifies the session and LTUID whose league details are requested; both values come from the
 * only constructor.
 */
namespace CALMEDOR.Shared.Models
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

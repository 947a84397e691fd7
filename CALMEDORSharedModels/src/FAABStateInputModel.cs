/*
 * Identifies the session and LTUID for a bid-state call; NFLWeek is not set by the constructor and
 * stays 0 unless assigned.
 */
namespace CALMEDOR.Shared.Models
{
    public class FAABStateInputModel
    {
        public string LTUID { get; set; }
        public string SessionID { get; set; }
        public int NFLWeek { get; set; }

        public FAABStateInputModel(string sessionID, string ltuid)
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }
    }
}

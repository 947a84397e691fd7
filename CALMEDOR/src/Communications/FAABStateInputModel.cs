/*
 * Request payload naming a session and LTUID. NFLWeek is not set by the constructor and stays zero
 * unless assigned.
 */
using CALMEDOR.Communications;

namespace CALMEDOR.Communications
{
    public class FAABStateInputModel
    {
        public string LTUID
        {
            get;
            set;
        }

        public string SessionID
        {
            get;
            set;
        }

        public int NFLWeek { get; set; }
        
        public FAABStateInputModel(string sessionID, string ltuid)
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }
    }
}

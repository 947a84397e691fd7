/*
 * Pairs an LTUID with a session for a future-draft-picks request; the constructor takes the LTUID
 * first.
 */
namespace CALMEDOR.Shared.Models
{
    public class FutureDraftPicksInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }

        public FutureDraftPicksInputModel(string ltuid, string sessionID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }
    }
}

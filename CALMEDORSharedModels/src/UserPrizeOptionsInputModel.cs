/*
 * Identifies the session whose prize options are requested.
 */
namespace CALMEDOR.Shared.Models
{
    public class UserPrizeOptionsInputModel
    {
        public string SessionID { get; set; }

        public UserPrizeOptionsInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
    }
}

/*
 * Request payload carrying only a session ID and LTUID, both set by its one constructor.
 */
namespace CALMEDOR.Communications
{
    public class PayDynastyFutureSeasonDepositInputModel
    {
        public string SessionID { get; set; }

        public string LTUID { get; set; }   

        public PayDynastyFutureSeasonDepositInputModel(string sessionID, string ltuid)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }
    }
}

/*
 * Pairs a session with the user's prize selections, which are passed as one preformatted string.
 */
namespace CALMEDOR.Shared.Models
{
    public class RedeemPrizesInputModel
    {
        public string SessionID { get; set; }
        public string PrizeSelections { get; set; }

        public RedeemPrizesInputModel(string sessionID, string prizeSelections)
        {
            SessionID = sessionID;
            PrizeSelections = prizeSelections;
        }
    }
}

/*
 * Sets which players are dropped for an existing trade offer, with the dropped players sent as a
 * single string. The constructor takes ltuid before sessionID.
 */
namespace CALMEDOR.Shared.Models
{
    public class SetTradeDropPlayersInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public int TradeOfferID { get; set; }
        public string PlayersDropped { get; set; }

        public SetTradeDropPlayersInputModel(string ltuid, string sessionID, int tradeOfferID, string playersDropped)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            TradeOfferID = tradeOfferID;
            PlayersDropped = playersDropped;
        }
    }
}

/*
 * Two trade payloads that carry player lists as strings. One sends a team's offered, requested and
 * to-be-dropped players against another team, and the other records the players dropped for an
 * existing offer by ID.
 */
using System.Text.Json.Serialization;

namespace CALMEDOR.Communications
{
    public class TradeDropPlayersForTeamInputModel
    {
        public string SessionID { get; set; }

        public string LTUID { get; set; }

        public int OtherTeamID { get; set; }

        public string PlayersOffered { get; set; }

        public string PlayersRequested { get; set; }

        public string PlayersToDrop { get; set; }

        public TradeDropPlayersForTeamInputModel(string sessionID, string ltuid, int otherTeamID, string playersOffered, string playersRequested, string playersToDrop) 
        {
            SessionID = sessionID;
            LTUID = ltuid;
            OtherTeamID = otherTeamID;
            PlayersOffered = playersOffered;
            PlayersRequested = playersRequested;
            PlayersToDrop = playersToDrop;
        }
    }

    public class SetTradeDropPlayersInputModel
    {
        public string SessionID { get; set; }

        public string LTUID { get; set; }
        
        public int TradeOfferID { get; set; }

        public string PlayersDropped { get; set; }  

        /// <summary>
        /// Takes ltuid before sessionID, the reverse of the constructor above, and both are
        /// strings, so swapped arguments compile without error.
        /// </summary>
        public SetTradeDropPlayersInputModel(string ltuid, string sessionID, int tradeOfferID, string playersDropped)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            TradeOfferID = tradeOfferID;
            PlayersDropped = playersDropped;
        }
    }
}

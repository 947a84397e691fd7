/*
 * Carries the players offered, requested and to drop for a trade with OtherTeamID, each as one
 * string, along with the session and LTUID. The constructor takes sessionID before ltuid, the
 * reverse of SetTradeDropPlayersInputModel.
 */
namespace CALMEDOR.Shared.Models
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
}

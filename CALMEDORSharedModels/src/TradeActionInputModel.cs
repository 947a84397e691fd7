/*
 * Identifies one trade offer and the team acting on it.
 */
namespace CALMEDOR.Shared.Models
{
    public class TradeActionInputModel
    {
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int TradeOfferID { get; set; }
        public string PlayersDroppedByAcceptingTeam { get; set; }
        public string TradeMessage { get; set; }

        public TradeActionInputModel()
        {

        }
        /// <summary>
        /// PlayersDroppedByAcceptingTeam and TradeMessage are not parameters here and stay null
        /// until set.
        /// </summary>
        public TradeActionInputModel(int leagueID, int teamID, int tradeOfferID)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            TradeOfferID = tradeOfferID;
        }
    }
}

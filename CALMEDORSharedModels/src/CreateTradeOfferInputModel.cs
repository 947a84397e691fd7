/*
 * Carries a request to create or update a trade offer, identified by LTUID and SessionID, with
 * each side's players and draft picks held as pre-serialized strings. The third constructor copies
 * those strings from a TradeOfferViewModelForMobile, so the caller does not serialize them itself.
 */
namespace CALMEDOR.Shared.Models
{
    public class CreateTradeOfferInputModel
    {
        public string LTUID { get; set; }
        public string SessionID { get; set; }
        public bool CreateOnly { get; set; }
        public int TradeOfferID { get; set; }
        public int OtherTeamID { get; set; }
        /// <summary>
        /// The player and pick fields hold strings in whatever format the view model's
        /// SerializedForSaving properties produce; this class does not parse them.
        /// </summary>
        public string PlayersOffered { get; set; }
        public string DraftPicksOffered { get; set; }
        public string PlayersRequested { get; set; }
        public string DraftPicksRequested { get; set; }
        public string PlayersDroppedByInitiatingTeam { get; set; }
        public string TradeMessage { get; set; }

        public CreateTradeOfferInputModel()
        {
        }
        public CreateTradeOfferInputModel(string ltuid, string sessionID)
        {
            LTUID = ltuid;
            SessionID = sessionID;
        }
        /// <summary>
        /// Reads tradeOffer at once, so a null tradeOffer throws NullReferenceException. CreateOnly
        /// stays false and TradeMessage stays null here; set them afterwards when needed.
        /// </summary>
        public CreateTradeOfferInputModel(string ltuid, string sessionID, TradeOfferViewModelForMobile tradeOffer)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            TradeOfferID = tradeOffer.TradeOfferID;
            OtherTeamID = tradeOffer.OtherTeamID;
            PlayersOffered = tradeOffer.OfferedPlayersSerializedForSaving;
            DraftPicksOffered = tradeOffer.OfferedDraftPicksSerializedForSaving;
            PlayersRequested = tradeOffer.RequestedPlayersSerializedForSaving;
            DraftPicksRequested = tradeOffer.RequestedDraftPicksSerializedForSaving;
            PlayersDroppedByInitiatingTeam = tradeOffer.DropPlayersSerializedForSaving;
        }
    }
}

/*
 * Two request payloads for trade offers. One carries an offer's contents, copied from
 * TradeOfferViewModelForMobile, and the other names a league, team and offer to act on. Players
 * and draft picks arrive as strings that the view model has already serialized, so this file does
 * no formatting of its own.
 */
using CALMEDOR.Services;

namespace CALMEDOR.Communications
{
    public class CreateTradeOfferInputModel
    {
        public string LTUID { get; set; }

        public string SessionID { get; set; }

        public bool CreateOnly { get; set; } = false;

        /// <summary>
        /// Zero is the offer ID whenever a constructor does not copy one from an existing offer.
        /// </summary>
        public int TradeOfferID { get; set; } = 0;

        public int OtherTeamID { get; set; } = 0;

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
        /// Copies the offer ID, the other team and the five serialized player and pick lists.
        /// TradeMessage and CreateOnly are left for the caller to set, and tradeOffer must not be
        /// null.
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

    /// <summary>
    /// Identifies one existing offer by league, team and offer ID. The accepting team's drop list
    /// and a message are optional extras, set after construction.
    /// </summary>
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

        public TradeActionInputModel(int leagueID, int teamID, int tradeOfferID)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            TradeOfferID = tradeOfferID;
        }
    }
}

/*
 * Carries a trade request seen from the initiating team's side. Depending on the constructor, it
 * names a league and one team, or copies a full offer from a TradeOfferViewModelForMobile.
 */
namespace CALMEDOR.Shared.Models
{
    public class NewTradeInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public bool CreateOnly { get; set; }
        public int TradeOfferID { get; set; }
        public int LeagueID { get; set; }
        public int InitiatingTeamID { get; set; }
        public int OtherTeamID { get; set; }
        public string TradeMessage { get; set; }
        public string PlayersOfferedByInitiatingTeam { get; set; }
        public string PlayersRequestedByInitiatingTeam { get; set; }
        public string PlayersDroppedByInitiatingTeam { get; set; }
        public string DraftPicksOfferedByInitiatingTeam { get; set; }
        public string DraftPicksRequestedByInitiatingTeam { get; set; }

        /// <summary>
        /// A call such as new NewTradeInputModel(5, 7) binds here, not to the next overload,
        /// because C# prefers a candidate that needs no default argument. In that call, 7 becomes
        /// InitiatingTeamID.
        /// </summary>
        public NewTradeInputModel(int leagueID, int initiatingTeamID)
        {
            LeagueID = leagueID;
            InitiatingTeamID = initiatingTeamID;
        }
        /// <summary>
        /// This overload is reached only when a third argument is passed, as in (5, 7, true), which
        /// puts 7 into OtherTeamID instead of InitiatingTeamID.
        /// </summary>
        public NewTradeInputModel(int leagueID, int otherTeamID, bool otherTeamInfo = true)
        {
            LeagueID = leagueID;
            OtherTeamID = otherTeamID;
        }
        /// <summary>
        /// Unlike the two ID constructors, this one leaves LeagueID and InitiatingTeamID at 0 and
        /// CreateOnly false. A null tradeOffer throws on the first read.
        /// </summary>
        public NewTradeInputModel(string ltuid, string sessionID, TradeOfferViewModelForMobile tradeOffer)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            TradeOfferID = tradeOffer.TradeOfferID;
            OtherTeamID = tradeOffer.OtherTeamID;
            PlayersOfferedByInitiatingTeam = tradeOffer.OfferedPlayersSerializedForSaving;
            DraftPicksOfferedByInitiatingTeam = tradeOffer.OfferedDraftPicksSerializedForSaving;
            PlayersRequestedByInitiatingTeam = tradeOffer.RequestedPlayersSerializedForSaving;
            DraftPicksRequestedByInitiatingTeam = tradeOffer.RequestedDraftPicksSerializedForSaving;
            PlayersDroppedByInitiatingTeam = tradeOffer.DropPlayersSerializedForSaving;
            TradeMessage = tradeOffer.TradeMessage;
        }
    }
}

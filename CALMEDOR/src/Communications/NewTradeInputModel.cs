/*
 * Trade request payload describing what an initiating team offers, requests and drops, in players
 * and draft picks, as serialized strings. Two constructors fill only a league and one team ID. The
 * third copies a full offer, including its message, from TradeOfferViewModelForMobile.
 */
namespace CALMEDOR.Communications
{
    public class NewTradeInputModel
    {
        public string SessionID { get; set; }
        
        public string LTUID 
        { 
            get; 
            set; 
        }

        public bool CreateOnly
        {
            get;
            set;
        }

        public int TradeOfferID
        {
            get;
            set;
        }

		public int LeagueID
		{
			get;
			set;
		}

		public int InitiatingTeamID
		{
			get;
			set;
		}
		public int OtherTeamID { get; set; }

        public string TradeMessage { get; set; }    

		public string PlayersOfferedByInitiatingTeam
		{
			get;
			set;
		}

		public string PlayersRequestedByInitiatingTeam
		{
			get;
			set;
		}

		public string PlayersDroppedByInitiatingTeam
		{
			get;
			set;
		}

		public string DraftPicksOfferedByInitiatingTeam
		{
			get;
			set;
		}

		public string DraftPicksRequestedByInitiatingTeam
		{
			get;
			set;
		}

        public NewTradeInputModel(int leagueID, int initiatingTeamID) 
        {
            LeagueID = leagueID;
            InitiatingTeamID = initiatingTeamID;
        }

        /// <summary>
        /// Two (int, int) signatures could not coexist, so this overload takes an extra bool;
        /// passing a third argument of any value selects it. It stores the team as OtherTeamID,
        /// whereas new NewTradeInputModel(5, 9) picks the overload above and sets InitiatingTeamID
        /// to 9, and new NewTradeInputModel(5, 9, true) sets OtherTeamID to 9.
        /// </summary>
        public NewTradeInputModel(int leagueID, int otherTeamID, bool otherTeamInfo = true)
        {
            LeagueID = leagueID;
            OtherTeamID = otherTeamID;
        }

        /// <summary>
        /// Takes ltuid before sessionID. It copies the offer ID, the other team, the five
        /// serialized lists and the message, leaving LeagueID and InitiatingTeamID at zero and
        /// CreateOnly false.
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

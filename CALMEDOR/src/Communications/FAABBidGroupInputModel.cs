/*
 * Request payload for a bid group, identified by session, LTUID and bid group ID, with the
 * requested and dropped players as serialized strings. The constructors cover a lookup by ID, by
 * LTUID, by both, and copying a BidGroup's serialized lists.
 */
using CALMEDOR.Services;

namespace CALMEDOR.Communications
{
    public class FAABBidGroupInputModel
    {
        public string LTUID
        {
            get;
            set;
        }

        public string SessionID
        {
            get;
            set;
        }

        public int BidGroupID { get; set; } = 0;

        public string RequestedPlayers { get; set; }

        public string DropPlayers { get; set; }

        public int NFLWeek { get; set; } = 0;

        public bool IsPostWaiversBid { get; set; }

        public string BidStatus { get; set; }

        public FAABBidGroupInputModel(string sessionID, int bidGroupID)
        {
            SessionID = sessionID;
            BidGroupID = bidGroupID;
        }
        public FAABBidGroupInputModel(string sessionID, string ltuid)
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }

        public FAABBidGroupInputModel(string sessionID, string ltuid, int bidGroupID)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            BidGroupID = bidGroupID;
        }
        /// <summary>
        /// Takes ltuid before sessionID, the reverse of every other constructor here, and both are
        /// strings, so swapped arguments still compile. It copies the group's ID and serialized
        /// lists, leaving NFLWeek at zero and BidStatus null.
        /// </summary>
        public FAABBidGroupInputModel(string ltuid, string sessionID, BidGroup bidGroup)
        {
            LTUID = ltuid;
            SessionID = sessionID;
            BidGroupID = bidGroup.BidGroupID;
            RequestedPlayers = bidGroup.RequestedPlayersSerializedForSaving;
            DropPlayers = bidGroup.DropPlayersSerializedForSaving;
        }
    }
}

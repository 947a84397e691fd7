/*
 * Describes a bid-group request. Each constructor fills a different set of session, LTUID and
 * bid-group values, and the last one copies serialized player lists from a BidGroup.
 */
namespace CALMEDOR.Shared.Models
{
    public class FAABBidGroupInputModel
    {
        public string LTUID { get; set; }
        public string SessionID { get; set; }
        public int BidGroupID { get; set; }
        public string RequestedPlayers { get; set; }
        public string DropPlayers { get; set; }
        public int NFLWeek { get; set; }

        public FAABBidGroupInputModel(string sessionID, int bidGroupID)
        {
            SessionID = sessionID;
            BidGroupID = bidGroupID;
        }
        /// <summary>
        /// This (string, string) overload takes sessionID first, while the BidGroup overload takes
        /// ltuid first, so the argument order differs between them.
        /// </summary>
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
        /// NFLWeek is set by no constructor and stays 0 unless assigned. A null bidGroup throws
        /// when its BidGroupID is read.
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

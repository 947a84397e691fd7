namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Originating for joining regular contest leagues - including both team purchase types.
    /// </summary>
    public class JoinLeagueRequestInputModel
    {
        public string SessionID { get; set; }

        /// <summary>
        /// if not Super Chop or Playoff Challenge, then is both regular contests and Chop the first time buys.
        /// </summary>
        public int LeagueID { get; set; }


        /// <summary>
        /// if this is first time buy of Chop 9K contest this is set to "True"
        /// </summary>
        public bool SuperChopContestLeague { get; set; }

        /// <summary>
        /// Geo-Fence. Desktop and mobile browser currently collect via browser/OS functions
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Geo-Fence. Desktop and mobile browser currently collect via browser/OS functions
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Longitude comes before latitude here, so callers passing (lat, lon) will swap them
        /// silently.
        /// </summary>
        public JoinLeagueRequestInputModel(string sessionID, int leagueID, double longitude, double latitude)
        {
            this.SessionID = sessionID;
            this.LeagueID = leagueID;
            this.Longitude = longitude;
            this.Latitude = latitude;
        }
    }


    public class PlayoffChallengeContestsPurchaseRequestInputModel
    {
        public string SessionID { get; set; }

        public PlayoffChallengeContestsPurchaseRequestInputModel(string sessionID)
        {
            this.SessionID = sessionID;
        }
    }
}

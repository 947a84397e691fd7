namespace CALMEDOR.Shared.Models
{
    public class GeolocationCheckInputModel
    {
        public string SessionID { get; set; }

        /// <summary>
        /// Geo-Fence. Desktop and mobile browser currently collect via browser/OS functions
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Geo-Fence. Desktop and mobile browser currently collect via browser/OS functions
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Longitude comes first, as in JoinLeagueRequestInputModel.
        /// </summary>
        public GeolocationCheckInputModel(string sessionID, double longitude, double latitude)
        {
            this.SessionID = sessionID;
            this.Longitude = longitude;
            this.Latitude = latitude;
        }
    }
}

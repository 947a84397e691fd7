/*
 * Describes a player who could be dropped to make room in a trade. It has a short-name rule and a
 * label for display. It can be built empty or from a RosteredPlayerViewModel, which copies only
 * identity, name, team and roster status.
 */
namespace CALMEDOR.Communications
{
    public class TradeDropPlayer
    {
        public int TeamID { get; set; }
        public string PlayerID { get; set; }
        public string PositionCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string NFLTeamCode { get; set; }
        public decimal PointsPerGame { get; set; }
        public int PositionRanking { get; set; }
        public int Salary { get; set; }
        public int RosterStatus { get; set; }
        public bool Locked { get; set; }
        public int RosteredTeamID { get; set; }
        /// <summary>
        /// "DF" returns FirstName as is. An empty first name returns LastName. Otherwise the result
        /// is the initial, a dot, a space and the last name.
        /// </summary>
        public string FirstInitialAndLastName
        {
            get
            {
                if (this.PositionCode == "DF")
                {
                    return this.FirstName;
                }

                if (string.IsNullOrEmpty(this.FirstName))
                {
                    return this.LastName;
                }

                return this.FirstName.Substring(0, 1) + ". " + this.LastName;
            }
        }

        /// <summary>
        /// Concatenation turns null parts into empty text, so a missing team code leaves the label
        /// ending in ", ".
        /// </summary>
        public string PlayerLabel
        {
            get
            {
                return FirstName + " " + LastName + ", " + NFLTeamCode;
            }
        }

        public TradeDropPlayer()
        {

        }

        /// <summary>
        /// TeamID and RosteredTeamID both take rp.TeamID. PointsPerGame, PositionRanking, Salary
        /// and Locked keep their defaults.
        /// </summary>
        public TradeDropPlayer(RosteredPlayerViewModel rp)
        {
            this.TeamID = rp.TeamID;
            this.PlayerID = rp.PlayerID;
            this.PositionCode = rp.Position;
            this.FirstName = rp.FirstName;
            this.LastName = rp.LastName;
            this.NFLTeamCode = rp.NFLTeam;
            this.RosteredTeamID = rp.TeamID;
            this.RosterStatus = rp.RosterStatus;
        }
    }

}

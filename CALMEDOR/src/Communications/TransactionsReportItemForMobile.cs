/*
 * One entry of a league transactions report. It carries fields for three kinds of entry plus flags
 * telling the view which to show: TransactionReportEntryType 1 is a trade, 2 a FAAB acquisition
 * and 3 a lineup change. Trade entries merge each side's players and draft picks into one list per
 * team. FAAB entries build player summaries and headshot URLs from the won and dropped player
 * fields, and logo URLs prefix SiteSettings.TeamLogosFolder. Derived properties are recomputed on
 * every read and throw on null lists or names they copy or trim.
 */
namespace CALMEDOR.Communications
{
    public class TransactionsReportItemForMobile
    {
        public int TransactionReportEntryType { get; set; }
        public int TransactionTypeID { get; set; }
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// Any other entry type, such as 0, shows none of the three detail sections.
        /// </summary>
        public bool ShowTradeDetails { get { return this.TransactionReportEntryType == 1; } }
        public bool ShowFAABDetails { get { return this.TransactionReportEntryType == 2; } }
        public bool ShowLineupChangeDetails { get { return this.TransactionReportEntryType == 3; } }
        public string InitiatorTeamName { get; set; }
        public string InitiatorTeamLogo { get; set; }
        public string OtherTeamName { get; set; }
        public string OtherTeamLogo { get; set; }
        public string TransactionDescription { get; set; }
        public string TradingTeamsDescription
        {
            get
            {
                // For example, "Hawks" and "Owls" give "Trade between Hawks and Owls".
                return "Trade between " + this.InitiatorTeamName + " and " + this.OtherTeamName;
            }
        }
        public List<string> PlayersInitiatingTeamReceives { get; set; } // playerID|Player Name (Position Abbr. - NFL Team Abbr. - Headshot)
        public List<string> DraftPicksInitiatingTeamReceives { get; set; }
        public string InitiatingTeamHeading
        {
            get
            {
                return this.InitiatorTeamName + " Receives:";
            }
        }
        public List<string> InitiatingTeamReceives
        {
            get
            {
                var temp = new List<string>();

                // Inserting the picks and then the players at index 0 puts players first and picks
                // after, each in their original order. For example, players [A, B] and picks [P1]
                // give [A, B, P1]. Both lists must be non-null, because InsertRange throws on
                // null.
                temp.InsertRange(0, DraftPicksInitiatingTeamReceives);
                temp.InsertRange(0, PlayersInitiatingTeamReceives);

                return temp;
            }
        }
        public List<string> PlayersOtherTeamReceives { get; set; }
        public List<string> DraftPicksOtherTeamReceives { get; set; }
        public string OtherTeamHeading { get { return this.OtherTeamName + " Receives:"; } }
        public List<string> OtherTeamReceives
        {
            get
            {
                var temp = new List<string>();

                // Same order as InitiatingTeamReceives: the other team's players first, then its
                // draft picks.
                temp.InsertRange(0, DraftPicksOtherTeamReceives);
                temp.InsertRange(0, PlayersOtherTeamReceives);

                return temp;
            }
        }
        /// <summary>
        /// Trimming strips padding around stored logo names; a null logo throws on Trim.
        /// </summary>
        public string InitiatorTeamLogoImageUrl { get { return SiteSettings.TeamLogosFolder + this.InitiatorTeamLogo.Trim(); } }
        public string OtherTeamLogoImageUrl { get { return SiteSettings.TeamLogosFolder + this.OtherTeamLogo.Trim(); } }
        public string TeamLogo { get; set; }
        /// <summary>
        /// TeamLogo is a separate field from the initiator and other team logos, but gets the same
        /// folder prefix and trimming.
        /// </summary>
        public string TeamLogoImageUrl { get { return SiteSettings.TeamLogosFolder + this.TeamLogo.Trim(); } }
        // FAAB Details ------------------
        public string FAABAcqusitionHeading { get { return this.InitiatorTeamName + " FAAB Acquisition"; } }
        /// <summary>
        /// These won-player fields feed FAABPlayerWonDetails and FAABPlayerWonHeadshotImageUrl.
        /// </summary>
        public string FAABPlayerWonFirstName { get; set; }
        public string FAABPlayerWonLastName { get; set; }
        public string FAABPlayerWonPosition { get; set; }
        public string FAABPlayerWonNFLTeam { get; set; }
        public string FAABPlayerWonSportsDataForeignKey { get; set; }
        public string FAABPlayerWonDetails
        {
            get
            {
                string playerWonDetails = string.Empty;

                // DF shows the team as a defense; for example, NFL team "ABC" gives "ABC DST".
                // Other positions give "First Last POS (TEAM)", and a null or empty position
                // yields an empty string.
                if (this.FAABPlayerWonPosition == "DF")
                {
                    playerWonDetails = this.FAABPlayerWonNFLTeam + " DST";
                }
                else if (!string.IsNullOrEmpty(FAABPlayerWonPosition))
                {
                    playerWonDetails = this.FAABPlayerWonFirstName + " " + this.FAABPlayerWonLastName + " " + this.FAABPlayerWonPosition + " (" + this.FAABPlayerWonNFLTeam + ")";
                }

                return playerWonDetails;
            }
        }

        public string FAABPlayerDroppedDetails
        {
            get
            {
                string playerDroppedDetails = string.Empty;

                // Unlike the won-player text, a null or empty position returns "No Drop Player"
                // here instead of an empty string.
                if (this.FAABPlayerDroppedPosition == "DF")
                {
                    playerDroppedDetails = this.FAABPlayerDroppedNFLTeam + " DST";
                }
                else if (!string.IsNullOrEmpty(FAABPlayerDroppedPosition)) 
                {
                    playerDroppedDetails = this.FAABPlayerDroppedFirstName + " " + this.FAABPlayerDroppedLastName + " " + this.FAABPlayerDroppedPosition + " (" + this.FAABPlayerDroppedNFLTeam + ")";
                }
                else
                {
                    playerDroppedDetails = "No Drop Player";
                }

                return playerDroppedDetails;
            }
        }

        public string FAABPlayerWonHeadshotImageUrl
        {
            get
            {
                string headshotsFolder = SiteSettings.PlayerHeadshotsFolder;

                string url;

                // The DF check comes before the key check here, so a defense gets its team image
                // even without a foreign key. This is the reverse of the order in
                // CALMEDORChallengePlayerPoolPlayerVM.HeadshotImageUrl. The NFL team must be
                // non-null for DF.
                if (this.FAABPlayerWonPosition == "DF")
                    url = headshotsFolder + this.FAABPlayerWonNFLTeam.Trim() + ".png";
                else if (string.IsNullOrEmpty(this.FAABPlayerWonSportsDataForeignKey))
                    url = "anonymous_player.png";
                else
                    url = headshotsFolder + this.FAABPlayerWonSportsDataForeignKey.Trim() + ".jpg";

                return url;
            }
        }

        public string FAABPlayerDroppedHeadshotImageUrl
        {
            get
            {
                string headshotsFolder = SiteSettings.PlayerHeadshotsFolder;

                string url;

                // Same rules as the won-player headshot: DF uses the trimmed team name as a PNG, a
                // missing key gives the anonymous image, and otherwise the trimmed key is used
                // with .jpg.
                if (this.FAABPlayerDroppedPosition == "DF")
                    url = headshotsFolder + this.FAABPlayerDroppedNFLTeam.Trim() + ".png";
                else if (string.IsNullOrEmpty(this.FAABPlayerDroppedSportsDataForeignKey))
                    url = "anonymous_player.png";
                else
                    url = headshotsFolder + this.FAABPlayerDroppedSportsDataForeignKey.Trim() + ".jpg";

                return url;
            }
        }

        public string FAABPlayerDroppedFirstName { get; set; }
        public string FAABPlayerDroppedLastName { get; set; }
        public string FAABPlayerDroppedPosition { get; set; }
        public string FAABPlayerDroppedNFLTeam { get; set; }
        public string FAABPlayerDroppedSportsDataForeignKey { get; set; }
        // Lineup Change Details ------------------
        public string LineupChangeHeading { get { return "Lineup change for " + this.InitiatorTeamName; } }
    }
}

/*
 * Describes one transaction report entry for display. TransactionReportEntryType selects which of
 * three detail groups is shown: trade, FAAB or lineup change. Each group has its own derived
 * headings, lists, text and image paths. Derived values are recomputed on every read from the raw
 * team, player and draft pick fields, and logo and headshot paths are built on SiteSettings
 * folders.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class TransactionsReportItemForMobile
    {
        public int TransactionReportEntryType { get; set; }
        public int TransactionTypeID { get; set; }
        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// Values 1, 2 and 3 map to trade, FAAB and lineup change; any other value makes all three
        /// false, so no detail group shows.
        /// </summary>
        public bool ShowTradeDetails { get { return (TransactionReportEntryType == 1); } }
        public bool ShowFAABDetails { get { return (TransactionReportEntryType == 2); } }
        public bool ShowLineupChangeDetails { get { return (TransactionReportEntryType == 3); } }

        public string InitiatorTeamName { get; set; }
        public string InitiatorTeamLogo { get; set; }
        public string OtherTeamName { get; set; }
        public string OtherTeamLogo { get; set; }

        public string TransactionDescription { get; set; }

        public List<string> PlayersInitiatingTeamReceives { get; set; }
        public List<string> DraftPicksInitiatingTeamReceives { get; set; }
        public List<string> PlayersOtherTeamReceives { get; set; }
        public List<string> DraftPicksOtherTeamReceives { get; set; }

        // Props for processing Trade details

        public string TradingTeamsDescription { get { return "Trade between " + InitiatorTeamName + " and " + OtherTeamName; } }
        public string InitiatingTeamHeading { get { return InitiatorTeamName + " Receives:"; } }
        public string OtherTeamHeading { get { return OtherTeamName + " Receives:"; } }

        /// <summary>
        /// Builds a new list on each read. Inserting draft picks at index 0 and then players at
        /// index 0 puts players first, so players [P1] and picks [D1] give [P1, D1]. Both source
        /// lists must be non-null, since InsertRange rejects null.
        /// </summary>
        public List<string> InitiatingTeamReceives
        {
            get
            {
                List<string> playerList = new List<string>();
                playerList.InsertRange(0, DraftPicksInitiatingTeamReceives);
                playerList.InsertRange(0, PlayersInitiatingTeamReceives);
                return playerList;
            }
        }
        /// <summary>
        /// Same ordering for the other team: its players first, then its draft picks.
        /// </summary>
        public List<string> OtherTeamReceives
        {
            get
            {
                List<string> playerList = new List<string>();
                playerList.InsertRange(0, DraftPicksOtherTeamReceives);
                playerList.InsertRange(0, PlayersOtherTeamReceives);
                return playerList;
            }
        }


        /// <summary>
        /// Both logo paths trim the stored file name and prefix the team logos folder; a null logo
        /// name throws.
        /// </summary>
        public string InitiatorTeamLogoImageUrl { get { return (SiteSettings.TeamLogosFolder + InitiatorTeamLogo.Trim()); } }
        public string OtherTeamLogoImageUrl { get { return (SiteSettings.TeamLogosFolder + OtherTeamLogo.Trim()); } }

        // Props for processing FAAB details

        public string TeamLogo { get; set; }
        /// <summary>
        /// Single-team logo used by the FAAB group, built the same way.
        /// </summary>
        public string TeamLogoImageUrl { get { return (SiteSettings.TeamLogosFolder + TeamLogo.Trim()); } }

        public string FAABPlayerWonFirstName { get; set; }
        public string FAABPlayerWonLastName { get; set; }
        public string FAABPlayerWonPosition { get; set; }
        public string FAABPlayerWonNFLTeam { get; set; }
        public string FAABPlayerWonSportsDataForeignKey { get; set; }

        public string FAABPlayerDroppedFirstName { get; set; }
        public string FAABPlayerDroppedLastName { get; set; }
        public string FAABPlayerDroppedPosition { get; set; }
        public string FAABPlayerDroppedNFLTeam { get; set; }
        public string FAABPlayerDroppedSportsDataForeignKey { get; set; }

        public string FAABAcqusitionHeading { get { return (InitiatorTeamName + " FAAB Acquisition"); } }

        /// <summary>
        /// "DF" gives the team followed by "DST"; any other non-empty position gives, for example,
        /// "Abc Xyz WR (ABC)"; a null or empty position gives an empty string.
        /// </summary>
        public string FAABPlayerWonDetails
        {
            get
            {
                string details = string.Empty;
                if (this.FAABPlayerWonPosition == "DF")
                    details = this.FAABPlayerWonNFLTeam + " DST";
                else if (!string.IsNullOrEmpty(this.FAABPlayerWonPosition))
                    details = this.FAABPlayerWonFirstName + " " + this.FAABPlayerWonLastName + " " + this.FAABPlayerWonPosition + " (" + this.FAABPlayerWonNFLTeam + ")";

                return (details);
            }
        }

        /// <summary>
        /// Same format as the won player, but a missing position reads "No Drop Player" instead of
        /// empty.
        /// </summary>
        public string FAABPlayerDroppedDetails
        {
            get
            {
                string details = string.Empty;
                if (this.FAABPlayerDroppedPosition == "DF")
                    details = this.FAABPlayerDroppedNFLTeam + " DST";
                else if (!string.IsNullOrEmpty(this.FAABPlayerDroppedPosition))
                    details = this.FAABPlayerDroppedFirstName + " " + this.FAABPlayerDroppedLastName + " " + this.FAABPlayerDroppedPosition + " (" + this.FAABPlayerDroppedNFLTeam + ")";
                else
                    details = "No Drop Player";

                return (details);
            }
        }

        /// <summary>
        /// The DF test comes before the key check, so a DF entry uses the team image even without a
        /// key; otherwise a missing key gives the bare "anonymous.png" without the folder prefix.
        /// </summary>
        public string FAABPlayerWonHeadshotImageUrl
        {
            get
            {
                string headshotImage = SiteSettings.PlayerHeadshotsFolder;
                if (this.FAABPlayerWonPosition == "DF")
                    headshotImage = headshotImage + this.FAABPlayerWonNFLTeam.Trim() + ".png";
                else if (string.IsNullOrEmpty(this.FAABPlayerWonSportsDataForeignKey))
                    headshotImage = "anonymous.png";
                else
                    headshotImage = headshotImage + this.FAABPlayerWonSportsDataForeignKey.Trim() + ".jpg";

                return (headshotImage);
            }
        }

        /// <summary>
        /// Same rules, applied to the dropped player's fields.
        /// </summary>
        public string FAABPlayerDroppedHeadshotImageUrl
        {
            get
            {
                string headshotImage = SiteSettings.PlayerHeadshotsFolder;
                if (this.FAABPlayerDroppedPosition == "DF")
                    headshotImage = headshotImage + this.FAABPlayerDroppedNFLTeam.Trim() + ".png";
                else if (string.IsNullOrEmpty(this.FAABPlayerDroppedSportsDataForeignKey))
                    headshotImage = "anonymous.png";
                else
                    headshotImage = headshotImage + this.FAABPlayerDroppedSportsDataForeignKey.Trim() + ".jpg";

                return (headshotImage);
            }
        }

        // Props for processing Line up Change details

        public string LineupChangeHeading { get { return ("Lineup change for " + InitiatorTeamName); } }

        /// <summary>
        /// Leaves every list null, so the combined receive lists throw until all four source lists
        /// are assigned.
        /// </summary>
        public TransactionsReportItemForMobile()
        {

        }


    }
}

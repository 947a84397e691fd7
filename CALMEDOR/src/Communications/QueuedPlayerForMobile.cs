using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications
{
    public partial class QueuedPlayerForMobile: ObservableObject
    {
        /// <summary>
        /// Holds the queue order in normal drafts but the salary cap value in auction leagues, so
        /// read it according to the league type.
        /// </summary>
        public int QueueRank { get; set; } //This is the queue rank for queues, but we repurpose this value to represent the Salary Cap value for Auction Draft Leagues so can drop the draft modal on queued players and automatically see their salary cap value

        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }

        public string Position { get; set; }
        /// <summary>
        /// Matches on the trimmed position and returns the raw value in the default case.
        /// </summary>
        public string PositionLabel
        {
            get
            {
                switch (this.Position.Trim())
                {
                    case "PK":
                        return "K";
                    case "DF":
                        return "DST";

                    default:
                        return this.Position;
                }
            }
        }

        /// <summary>
        /// Lowercases without trimming, so a padded code falls to FLEX. A null Position throws.
        /// </summary>
        public Style PositionColor
        {
            get
            {
                switch (this.Position.ToLower())
                {
                    case "qb":
                        return Application.Current.Resources["PosColorQB"] as Style;
                    case "rb":
                        return Application.Current.Resources["PosColorRB"] as Style;
                    case "wr":
                        return Application.Current.Resources["PosColorWR"] as Style;
                    case "te":
                        return Application.Current.Resources["PosColorTE"] as Style;
                    case "pk":
                        return Application.Current.Resources["PosColorPK"] as Style;
                    case "df":
                        return Application.Current.Resources["PosColorDST"] as Style;


                    default:
                        return Application.Current.Resources["PosColorFLEX"] as Style;

                }
            }
        }




        public string NFLTeam { get; set; }

        public int ByeWeek { get; set; }
        
        public decimal ADP { get; set; }
        public decimal ProjectedFantasyPoints { get; set; }

        public decimal PreviousYearFantasyPoints { get; set; }

        //FK to external source contianing headshots of all players
        public string SportsDataForeignKey { get; set; }


        //Properties that stay the same wether the QueuedPlayerForMobile is in the main queue or showing queue for selections
        public string NFLTeamAndPositionLabel//Used in drafthistoryviewmodelformobile
        {
            // Throws if NFLTeam or Position is null.
            get { return this.NFLTeam.Trim() + " " + this.Position.Trim(); }
        }

        public string FullName
        {
            get
            {
                if (this.Position == "DF")
                    return FirstName;

                return FirstName + " " + LastName;
            }
        }


        /// <summary>
        /// Example: "Joe"/"Smith" gives "J. Smith". "DF" is compared exactly, so a padded defense
        /// code shows as a player.
        /// </summary>
        public string FirstInitialAndLastName  //Used for the queue
        {
            get
            {
                if (this.Position == "DF")
                    return FirstName;

                if (String.IsNullOrEmpty(FirstName))
                    return LastName;
                else
                    return FirstName.Substring(0,1) + ". " + LastName;
            }
        }

        /// <summary>
        /// Defenses use the team logo .png; players without a key get "anonymous_player.png" with
        /// no folder prefix.
        /// </summary>
        public string HeadshotImageUrl
        {
            get
            {
                string headshotImageUrl;
                headshotImageUrl = SiteSettings.PlayerHeadshotsFolder;
                if (this.Position == "DF")
                {
                    headshotImageUrl = headshotImageUrl + this.NFLTeam.Trim() + ".png";
                }
                else if (String.IsNullOrEmpty(SportsDataForeignKey))
                {
                    headshotImageUrl = "anonymous_player.png";
                }
                else
                {
                    headshotImageUrl = headshotImageUrl + this.SportsDataForeignKey.Trim() + ".jpg";
                }
                return headshotImageUrl;
            }
        }




        //These are all properties for the queue
        [ObservableProperty] private bool showDraftButton; //The draft button will show for the first player for sit in back drafts - the play for uncomfortable and removed for each drafted player on client side
        /// <summary>
        /// These flags are generated as observable properties, so the queue buttons can be toggled
        /// per row without rebuilding the list.
        /// </summary>
        [ObservableProperty] private bool showRemoveButton;
        [ObservableProperty] private bool showUpButton;
        [ObservableProperty] private bool showDownButton;



    }//class
}

/*
 * Holds one player row for the mobile draft room. Ranking, bio, previous-season and projected stat
 * fields come from JSON; UI-only state is marked JsonIgnore and bound by the view. Display
 * properties are recomputed from Position, names and team on each read. They map position codes
 * such as PK and DF to labels, resource-dictionary styles and image paths. StatsMode picks
 * projected (1) or previous-season numbers for six stat columns; the two commands set it, and its
 * setter raises change notifications for every property derived from it so bound labels and button
 * styles refresh.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    public class DraftRankedPlayerViewModel : INotifyPropertyChanged
    {
        [JsonIgnore]
        private string queueButtonLabel = string.Empty;
        [JsonIgnore]
        private bool showDraftButton = false;
        [JsonIgnore]
        private bool showQueueButton = false;
        /// <summary>
        /// Starts at 1, so a new row shows projected stats; the previous-season command sets 2.
        /// </summary>
        [JsonIgnore]
        private int statsMode = 1;
        [JsonIgnore]
        private bool queued = false;
        [JsonIgnore]
        private bool showPlayerStatsSection = false;
        /// <summary>
        /// The field initializer reads the application resource dictionary, so Application.Current
        /// must exist before any instance is built, including one built by JSON deserialization;
        /// the as-cast yields null if the entry is not a Style.
        /// </summary>
        [JsonIgnore]
        private Style queueButtonStyle = Application.Current.Resources["QueuePlayerButton"] as Style;
        [JsonIgnore]
        private string actionButtonImageUrl = string.Empty;

        /// <summary>
        /// Creates the two commands once per instance and defaults FreeAgent to true; when
        /// Newtonsoft.Json builds the object through this constructor, FreeAgent stays true unless
        /// the JSON supplies a value.
        /// </summary>
        public DraftRankedPlayerViewModel()
        {
            ShowProjectedStatsCommand = new Command(() => ShowProjectedStatsMode());
            ShowPreviousSeasonStatsCommand = new Command(() => ShowPreviousSeasonStatsMode());
            this.FreeAgent = true;
        }

        /// <summary>
        /// Executing it sets StatsMode to 1 through the property setter, which raises the
        /// notifications that switch every stat column and both tab styles.
        /// </summary>
        [JsonIgnore]
        public Command ShowProjectedStatsCommand { get; }

        /// <summary>
        /// Executing it sets StatsMode to 2, switching every value column to the previous-season
        /// fields.
        /// </summary>
        [JsonIgnore]
        public Command ShowPreviousSeasonStatsCommand { get; }

        public int Rank { get; set; }
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Position { get; set; }

        /// <summary>
        /// Trims before matching, so a padded "PK " still maps to K and "DF" to DST; any other code
        /// is returned as stored, untrimmed. Position must be non-null or Trim throws.
        /// </summary>
        [JsonIgnore]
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
        /// Matches the lowercased but untrimmed code, so "QB" and "qb" both pick PosColorQB while
        /// "QB " or any unknown code falls to PosColorFLEX.
        /// </summary>
        [JsonIgnore]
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
        /// <summary>
        /// Previous-season totals; the StatsColNValue getters read these whenever StatsMode is not
        /// 1.
        /// </summary>
        public int PassingYards { get; set; }
        public int PassingTDs { get; set; }
        public int PassesIntercepted { get; set; }
        public int RushingYards { get; set; }
        public int RushingTDs { get; set; }
        public int Receptions { get; set; }
        public int ReceivingYards { get; set; }
        public int ReceivingTDs { get; set; }
        public int FGU40 { get; set; }
        public int FG40to49 { get; set; }
        public int FG50Plus { get; set; }
        public int PATs { get; set; }
        public int Sacks { get; set; }
        public int Interceptions { get; set; }
        public int FumblesRecovered { get; set; }
        public int DefensiveTDs { get; set; }
        public int GamesPlayed { get; set; }
        public int OpponentPointsAgainst { get; set; }
        /// <summary>
        /// Integer average of points allowed per game, truncated: 250 points over 16 games gives
        /// 15. Zero games returns 0 instead of dividing by zero.
        /// </summary>
        [JsonIgnore]
        public int OpponentPPG
        {
            get
            {
                if (this.GamesPlayed == 0)
                    return 0;
                else
                    return this.OpponentPointsAgainst / this.GamesPlayed;
            }
        }

        public decimal PreviousSeasonFP { get; set; }

        /// <summary>
        /// Projected counterparts of the previous-season fields above; StatsMode 1 makes the stat
        /// columns read these.
        /// </summary>
        public int ProjectedPassingYards { get; set; }
        public int ProjectedPassingTDs { get; set; }
        public int ProjectedPassesIntercepted { get; set; }
        public int ProjectedRushingYards { get; set; }
        public int ProjectedRushingTDs { get; set; }
        public int ProjectedReceptions { get; set; }
        public int ProjectedReceivingYards { get; set; }
        public int ProjectedReceivingTDs { get; set; }
        public int ProjectedFGU40 { get; set; }
        public int ProjectedFG40to49 { get; set; }
        public int ProjectedFG50Plus { get; set; }
        public int ProjectedPATs { get; set; }
        public int ProjectedSacks { get; set; }
        public int ProjectedInterceptions { get; set; }
        public int ProjectedFumblesRecovered { get; set; }
        public int ProjectedDefensiveTDs { get; set; }
        public int ProjectedOpponentPointsAgainst { get; set; }

        /// <summary>
        /// Divides projected points allowed by a fixed 17 using integer division, so 340 and 350
        /// both give 20; no game count is involved.
        /// </summary>
        [JsonIgnore]
        public int ProjectedOpponentPPG { get { return this.ProjectedOpponentPointsAgainst / 17; } }

        public decimal ProjectedFP { get; set; }
        public decimal ADP { get; set; }
        public bool Rookie { get; set; }

        /// <summary>
        /// Used as the headshot file name for non-defense players; a null or empty key selects
        /// anonymous.png.
        /// </summary>
        public string SportsDataForeignKey { get; set; }

        public string InjuryStatus { get; set; }

        /// <summary>
        /// Both NFLTeam and Position are trimmed and must be non-null; team "ABC " with position
        /// "WR" gives "ABC WR".
        /// </summary>
        [JsonIgnore]
        public string NFLTeamAndPositionLabel { get { return this.NFLTeam.Trim() + " " + this.Position.Trim(); } }

        /// <summary>
        /// Serialized, unlike the UI flags; the constructor makes true its default.
        /// </summary>
        public bool FreeAgent { get; set; }

        /// <summary>
        /// Only an exact "DF" returns FirstName alone, since defense rows keep their display name
        /// there; every other row joins first and last names with a space.
        /// </summary>
        [JsonIgnore]
        public string FullName { get { return (this.Position == "DF") ? this.FirstName : this.FirstName + " " + this.LastName; }}

        /// <summary>
        /// Abbreviates the first name to its initial: a first name starting with J and last name X
        /// gives "J. X". Defense rows return FirstName; a null or empty first name returns LastName
        /// alone, so Substring is never called on an empty string.
        /// </summary>
        [JsonIgnore]
        public string FirstInitialAndLastName { get {

            if (this.Position == "DF")
                return this.FirstName;

            if (string.IsNullOrEmpty(this.FirstName))
                return this.LastName;

            return this.FirstName.Substring(0,1) + ". " + this.LastName; 
        } }

        /// <summary>
        /// Builds the image path on SiteSettings.PlayerHeadshotsFolder: defenses get the trimmed
        /// team code plus .png, other players the trimmed SportsDataForeignKey plus .jpg.
        /// </summary>
        [JsonIgnore]
        public string HeadshotImageUrl
        {
            get
            {
                var url = SiteSettings.PlayerHeadshotsFolder;

                if (this.Position == "DF")
                {
                    // Defenses don't have headshots
                    // We will use the NFL Team logo instead
                    url = url + this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    if (string.IsNullOrEmpty(this.SportsDataForeignKey))
                    {
                        // Replaces the folder path entirely instead of appending to it, so the
                        // result is the bare name anonymous.png.
                        url = "anonymous.png";
                    }
                    else
                    {
                        url = url + this.SportsDataForeignKey.Trim() + ".jpg";
                    }
                }

                return url;
            }
        }


        /// <summary>
        /// The writable UI flags in this class share one pattern: store the new value and raise
        /// PropertyChanged under the property's own name only when it differs, so reassigning the
        /// same value triggers no rebinding.
        /// </summary>
        [JsonIgnore]
        public bool ShowDraftButton
        {
            get
            {
                return this.showDraftButton;
            }

            set
            {
                if (value != this.showDraftButton)
                {
                    this.showDraftButton = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [JsonIgnore]
        public bool ShowQueueButton
        {
            get
            {
                return this.showQueueButton;
            }

            set
            {
                if (value != this.showQueueButton)
                {
                    this.showQueueButton = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [JsonIgnore]
        public string QueueButtonLabel
        {
            get
            {
                return this.queueButtonLabel;
            }

            set
            {
                if (value != this.queueButtonLabel)
                {
                    this.queueButtonLabel = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Compared by reference, so assigning the same Style instance raises nothing.
        /// </summary>
        [JsonIgnore]
        public Style QueueButtonStyle
        {
            get
            {
                return this.queueButtonStyle;
            }

            set
            {
                if (value != this.queueButtonStyle)
                {
                    this.queueButtonStyle = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [JsonIgnore]
        public string ActionButtonImageUrl
        {
            get
            {
                return this.actionButtonImageUrl;
            }

            set
            {
                if (value != this.actionButtonImageUrl)
                {
                    this.actionButtonImageUrl = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Queue membership kept as UI state only; it is excluded from JSON and notifies bindings
        /// on change.
        /// </summary>
        [JsonIgnore]
        public bool Queued
        {
            get
            {
                return this.queued;
            }

            set
            {
                if (value != this.queued)
                {
                    this.queued = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [JsonIgnore]
        public bool ShowPlayerStatsSection
        {
            get
            {
                return this.showPlayerStatsSection;
            }

            set
            {
                if (value != this.showPlayerStatsSection)
                {
                    this.showPlayerStatsSection = value;
                    this.NotifyPropertyChanged();
                    // The arrow image and row height have no setters of their own, so this setter
                    // must raise their notifications for bindings to pick up the new values.
                    this.NotifyPropertyChanged("StatsSectionExpandCollapseImageSource");
                    this.NotifyPropertyChanged("StatsSectionRowHeight");
                }
            }
        }

        /// <summary>
        /// Picks one of four arrow images: down when collapsed, up when expanded, with the _dm
        /// variants under the dark theme. The theme is read on every get, so the image follows the
        /// theme in effect when the binding last refreshed.
        /// </summary>
        [JsonIgnore]
        public string StatsSectionExpandCollapseImageSource
        {
            get
            {
                if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                {
                    if (!this.ShowPlayerStatsSection)
                        return "arrow_down_gray_dm.png";
                    else
                        return "arrow_up_gray_dm.png";
                }
                else
                {
                    if (!this.ShowPlayerStatsSection)
                        return "arrow_down_gray.png";
                    else
                        return "arrow_up_gray.png";
                }
            }
        }

        /// <summary>
        /// 0 collapses the stats row and 64 shows it; both values follow ShowPlayerStatsSection.
        /// </summary>
        [JsonIgnore]
        public int StatsSectionRowHeight {
            get
            {
                if(!this.ShowPlayerStatsSection)
                    return 0;
                else
                    return 64;
            }
        }


        /// <summary>
        /// The commands only ever set 1 or 2. Any other value makes ShowProjectedStats and
        /// ShowPreviousSeasonStats both false and both tab styles inactive. The StatsColNValue
        /// getters then take their previous-season branch, because they test only for 1.
        /// </summary>
        [JsonIgnore]
        public int StatsMode
        {
            get
            {
                return this.statsMode;
            }

            set
            {
                if (value != this.statsMode)
                {
                    this.statsMode = value;
                    this.NotifyPropertyChanged();
                    // Each listed property's getter reads StatsMode, so each must be named here
                    // for bindings to refresh; a new mode-dependent property needs its name added.
                    // Column labels depend only on Position and need no notification.
                    this.NotifyPropertyChanged("ShowProjectedStats");
                    this.NotifyPropertyChanged("ShowPreviousSeasonStats");
                    this.NotifyPropertyChanged("ProjectedStatsButtonStyle");
                    this.NotifyPropertyChanged("PreviousSeasonStatsButtonStyle");
                    this.NotifyPropertyChanged("StatsCol1Value");
                    this.NotifyPropertyChanged("StatsCol2Value");
                    this.NotifyPropertyChanged("StatsCol3Value");
                    this.NotifyPropertyChanged("StatsCol4Value");
                    this.NotifyPropertyChanged("StatsCol5Value");
                    this.NotifyPropertyChanged("StatsCol6Value");
                }
            }
        }

        [JsonIgnore]
        public bool ShowProjectedStats
        {
            get
            {
                // True only for mode 1; ShowPreviousSeasonStats is likewise true only for 2.
                return (this.StatsMode == 1);
            }
        }

        [JsonIgnore]
        public bool ShowPreviousSeasonStats
        {
            get
            {
                return (this.StatsMode == 2);
            }
        }

        /// <summary>
        /// Goes through the StatsMode setter rather than the field so that the change notifications
        /// fire.
        /// </summary>
        private void ShowProjectedStatsMode()
        {
            this.StatsMode = 1;
        }

        private void ShowPreviousSeasonStatsMode()
        {
            this.StatsMode = 2;
        }

        /// <summary>
        /// Active style only when StatsMode is 1. The direct cast throws InvalidCastException if
        /// the resource entry is not a Style, unlike the as-casts used elsewhere.
        /// </summary>
        [JsonIgnore]
        public Style ProjectedStatsButtonStyle {
            get
            {
                if(this.StatsMode != 1)
                    return (Style)Application.Current.Resources["DraftRoomMenuBarButtonInactive"];
                else
                    return (Style)Application.Current.Resources["DraftRoomMenuBarButtonActive"];
            }
        }

        [JsonIgnore]
        public Style PreviousSeasonStatsButtonStyle
        {
            get
            {
                if (this.StatsMode != 2)
                    return (Style)Application.Current.Resources["DraftRoomMenuBarButtonInactive"];
                else
                    return (Style)Application.Current.Resources["DraftRoomMenuBarButtonActive"];
            }
        }

        /// <summary>
        /// The six column labels share one scheme. An exact, case-sensitive, untrimmed match on
        /// Position picks the header; any other code leaves an empty string. Each label lines up
        /// with the StatsColNValue of the same number.
        /// </summary>
        [JsonIgnore]
        public string StatsCol1Label
        {
            get
            {
                var returnVal = string.Empty;

                switch (this.Position)
                {
                    case "QB":
                        returnVal = "PaYds";
                        break;
                    case "RB":
                        returnVal = "RuYds";
                        break;
                    case "WR":
                        returnVal = "Rec";
                        break;
                    case "TE":
                        returnVal = "Rec";
                        break;
                    case "PK":
                        returnVal = "FG <40";
                        break;
                    case "DF":
                        returnVal = "Sack";
                        break;
                }

                return returnVal;
            }
        }

        [JsonIgnore]
        public string StatsCol2Label
        {
            get
            {
                var returnVal = string.Empty;

                switch (this.Position)
                {
                    case "QB":
                        returnVal = "PaTD";
                        break;
                    case "RB":
                        returnVal = "RuTD";
                        break;
                    case "WR":
                        returnVal = "ReYds";
                        break;
                    case "TE":
                        returnVal = "ReYds";
                        break;
                    case "PK":
                        returnVal = "FG 40-49";
                        break;
                    case "DF":
                        returnVal = "Int";
                        break;
                }

                return returnVal;
            }
        }

        [JsonIgnore]
        public string StatsCol3Label
        {
            get
            {
                var returnVal = string.Empty;

                switch (this.Position)
                {
                    case "QB":
                        returnVal = "Int";
                        break;
                    case "RB":
                        returnVal = "Rec";
                        break;
                    case "WR":
                        returnVal = "ReTD";
                        break;
                    case "TE":
                        returnVal = "ReTD";
                        break;
                    case "PK":
                        returnVal = "FG 50+";
                        break;
                    case "DF":
                        returnVal = "FR";
                        break;
                }

                return returnVal;
            }
        }

        [JsonIgnore]
        public string StatsCol4Label
        {
            get
            {
                var returnVal = string.Empty;

                switch (this.Position)
                {
                    case "QB":
                        returnVal = "RuYd";
                        break;
                    case "RB":
                        returnVal = "ReYd";
                        break;
                    case "WR":
                        returnVal = "RuYD";
                        break;
                    case "TE":
                        returnVal = "RuYD";
                        break;
                    case "PK":
                        returnVal = "PAT";
                        break;
                    case "DF":
                        returnVal = "TD";
                        break;
                }

                return returnVal;
            }
        }

        [JsonIgnore]
        public string StatsCol5Label
        {
            get
            {
                var returnVal = string.Empty;

                switch (this.Position)
                {
                    case "QB":
                        returnVal = "RuTD";
                        break;
                    case "RB":
                        returnVal = "ReTD";
                        break;
                    case "WR":
                        returnVal = "RuTD";
                        break;
                    case "TE":
                        returnVal = "RuTD";
                        break;
                    case "PK":
                        returnVal = "Pts";
                        break;
                    case "DF":
                        returnVal = "OPP PPG";
                        break;
                }

                return returnVal;
            }
        }

        /// <summary>
        /// Has no PK case, so kickers get an empty header; StatsCol6Width also collapses this
        /// column for PK.
        /// </summary>
        [JsonIgnore]
        public string StatsCol6Label
        {
            get
            {
                var returnVal = string.Empty;

                switch (this.Position)
                {
                    case "QB":
                        returnVal = "Pts";
                        break;
                    case "RB":
                        returnVal = "Pts";
                        break;
                    case "WR":
                        returnVal = "Pts";
                        break;
                    case "TE":
                        returnVal = "Pts";
                        break;
                    case "DF":
                        returnVal = "Pts";
                        break;
                }

                return returnVal;
            }
        }

        /// <summary>
        /// Value getters start from "0", which remains for any Position not listed. They take the
        /// projected field when StatsMode is 1 and the previous-season field otherwise. Example: a
        /// QB shows ProjectedPassingYards in mode 1 and PassingYards in mode 2.
        /// </summary>
        [JsonIgnore]
        public string StatsCol1Value
        {
            get
            {
                var returnVal = "0";

                if (this.StatsMode == 1)
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.ProjectedPassingYards.ToString();
                            break;
                        case "RB":
                            returnVal = this.ProjectedRushingYards.ToString();
                            break;
                        case "WR":
                            returnVal = this.ProjectedReceptions.ToString();
                            break;
                        case "TE":
                            returnVal = this.ProjectedReceptions.ToString();
                            break;
                        case "PK":
                            returnVal = this.ProjectedFGU40.ToString();
                            break;
                        case "DF":
                            returnVal = this.ProjectedSacks.ToString();
                            break;
                    }
                }
                else
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.PassingYards.ToString();
                            break;
                        case "RB":
                            returnVal = this.RushingYards.ToString();
                            break;
                        case "WR":
                            returnVal = this.Receptions.ToString();
                            break;
                        case "TE":
                            returnVal = this.Receptions.ToString();
                            break;
                        case "PK":
                            returnVal = this.FGU40.ToString();
                            break;
                        case "DF":
                            returnVal = this.Sacks.ToString();
                            break;
                    }
                }

                return returnVal;
            }
        }

        [JsonIgnore]
        public string StatsCol2Value
        {
            get
            {
                var returnVal = "0";

                if (this.StatsMode == 1)
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.ProjectedPassingTDs.ToString();
                            break;
                        case "RB":
                            returnVal = this.ProjectedRushingTDs.ToString();
                            break;
                        case "WR":
                            returnVal = this.ProjectedReceivingYards.ToString();
                            break;
                        case "TE":
                            returnVal = this.ProjectedReceivingYards.ToString();
                            break;
                        case "PK":
                            returnVal = this.ProjectedFG40to49.ToString();
                            break;
                        case "DF":
                            returnVal = this.ProjectedInterceptions.ToString();
                            break;
                    }
                }
                else
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.PassingTDs.ToString();
                            break;
                        case "RB":
                            returnVal = this.RushingTDs.ToString();
                            break;
                        case "WR":
                            returnVal = this.ReceivingYards.ToString();
                            break;
                        case "TE":
                            returnVal = this.ReceivingYards.ToString();
                            break;
                        case "PK":
                            returnVal = this.FG40to49.ToString();
                            break;
                        case "DF":
                            returnVal = this.Interceptions.ToString();
                            break;
                    }
                }

                return returnVal;
            }
        }

        /// <summary>
        /// RB shows receptions here while WR and TE show receiving TDs, matching StatsCol3Label's
        /// Rec and ReTD.
        /// </summary>
        [JsonIgnore]
        public string StatsCol3Value
        {
            get
            {
                var returnVal = "0";

                if (this.StatsMode == 1)
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.ProjectedPassesIntercepted.ToString();
                            break;
                        case "RB":
                            returnVal = this.ProjectedReceptions.ToString();
                            break;
                        case "WR":
                            returnVal = this.ProjectedReceivingTDs.ToString();
                            break;
                        case "TE":
                            returnVal = this.ProjectedReceivingTDs.ToString();
                            break;
                        case "PK":
                            returnVal = this.ProjectedFG50Plus.ToString();
                            break;
                        case "DF":
                            returnVal = this.ProjectedFumblesRecovered.ToString();
                            break;
                    }
                }
                else
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.PassesIntercepted.ToString();
                            break;
                        case "RB":
                            returnVal = this.Receptions.ToString();
                            break;
                        case "WR":
                            returnVal = this.ReceivingTDs.ToString();
                            break;
                        case "TE":
                            returnVal = this.ReceivingTDs.ToString();
                            break;
                        case "PK":
                            returnVal = this.FG50Plus.ToString();
                            break;
                        case "DF":
                            returnVal = this.FumblesRecovered.ToString();
                            break;
                    }
                }

                return returnVal;
            }
        }

        [JsonIgnore]
        public string StatsCol4Value
        {
            get
            {
                var returnVal = "0";

                if (this.StatsMode == 1)
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.ProjectedRushingYards.ToString();
                            break;
                        case "RB":
                            returnVal = this.ProjectedReceivingYards.ToString();
                            break;
                        case "WR":
                            returnVal = this.ProjectedRushingYards.ToString();
                            break;
                        case "TE":
                            returnVal = this.ProjectedRushingYards.ToString();
                            break;
                        case "PK":
                            returnVal = this.ProjectedPATs.ToString();
                            break;
                        case "DF":
                            returnVal = this.ProjectedDefensiveTDs.ToString();
                            break;
                    }
                }
                else
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.RushingYards.ToString();
                            break;
                        case "RB":
                            returnVal = this.ReceivingYards.ToString();
                            break;
                        case "WR":
                            returnVal = this.RushingYards.ToString();
                            break;
                        case "TE":
                            returnVal = this.RushingYards.ToString();
                            break;
                        case "PK":
                            returnVal = this.PATs.ToString();
                            break;
                        case "DF":
                            returnVal = this.DefensiveTDs.ToString();
                            break;
                    }
                }

                return returnVal;
            }
        }

        /// <summary>
        /// Kickers get their total fantasy points here, ProjectedFP or PreviousSeasonFP, because
        /// column 6 is hidden for them. Defenses get the truncated integer points-allowed average
        /// from ProjectedOpponentPPG or OpponentPPG.
        /// </summary>
        [JsonIgnore]
        public string StatsCol5Value
        {
            get
            {
                var returnVal = "0";

                if (this.StatsMode == 1)
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.ProjectedRushingTDs.ToString();
                            break;
                        case "RB":
                            returnVal = this.ProjectedReceivingTDs.ToString();
                            break;
                        case "WR":
                            returnVal = this.ProjectedRushingTDs.ToString();
                            break;
                        case "TE":
                            returnVal = this.ProjectedRushingTDs.ToString();
                            break;
                        case "PK":
                            // decimal.ToString keeps the stored scale and uses the current
                            // culture, so 123.40m prints with two decimals and the locale's
                            // separator.
                            returnVal = this.ProjectedFP.ToString();
                            break;
                        case "DF":
                            returnVal = this.ProjectedOpponentPPG.ToString();
                            break;
                    }
                }
                else
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.RushingTDs.ToString();
                            break;
                        case "RB":
                            returnVal = this.ReceivingTDs.ToString();
                            break;
                        case "WR":
                            returnVal = this.RushingTDs.ToString();
                            break;
                        case "TE":
                            returnVal = this.RushingTDs.ToString();
                            break;
                        case "PK":
                            returnVal = this.PreviousSeasonFP.ToString();
                            break;
                        case "DF":
                            returnVal = this.OpponentPPG.ToString();
                            break;
                    }
                }

                return returnVal;
            }
        }

        /// <summary>
        /// Fantasy points for every listed position except PK, which returns an empty string to
        /// match its empty header and zero-width column.
        /// </summary>
        [JsonIgnore]
        public string StatsCol6Value
        {
            get
            {
                var returnVal = "0";

                if (this.StatsMode == 1)
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.ProjectedFP.ToString();
                            break;
                        case "RB":
                            returnVal = this.ProjectedFP.ToString();
                            break;
                        case "WR":
                            returnVal = this.ProjectedFP.ToString();
                            break;
                        case "TE":
                            returnVal = this.ProjectedFP.ToString();
                            break;
                        case "PK":
                            returnVal = string.Empty;
                            break;
                        case "DF":
                            returnVal = this.ProjectedFP.ToString();
                            break;
                    }
                }
                else
                {
                    switch (this.Position)
                    {
                        case "QB":
                            returnVal = this.PreviousSeasonFP.ToString();
                            break;
                        case "RB":
                            returnVal = this.PreviousSeasonFP.ToString();
                            break;
                        case "WR":
                            returnVal = this.PreviousSeasonFP.ToString();
                            break;
                        case "TE":
                            returnVal = this.PreviousSeasonFP.ToString();
                            break;
                        case "PK":
                            returnVal = string.Empty;
                            break;
                        case "DF":
                            returnVal = this.PreviousSeasonFP.ToString();
                            break;
                    }
                }

                return returnVal;
            }
        }

        /// <summary>
        /// Gives an absolute width of 0 for an exact "PK", hiding column 6, and a star width
        /// sharing the remaining space otherwise; the initial Auto is always overwritten.
        /// </summary>
        [JsonIgnore]
        public GridLength StatsCol6Width
        {
            get
            {
                GridLength returnVal = GridLength.Auto;

                if(this.Position == "PK")
                    returnVal = 0;
                else
                    returnVal = GridLength.Star;

                return returnVal;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When a setter calls this with no argument, CallerMemberName fills in that property's
        /// name; derived properties are passed by explicit name. Nothing is raised when no handler
        /// is attached.
        /// </summary>
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

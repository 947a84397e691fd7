using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Row view model for one rostered player; raises change events only for the trade, drop-list
    /// and bid-group flags, so other setters do not refresh bound views.
    /// </summary>
    public class RosteredPlayerViewModel : INotifyPropertyChanged, IComparable<RosteredPlayerViewModel>
    {
        private bool addedToBidGroup = false;
        private bool addedToTrade = false;
        private bool addedToDropList = false;
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Position { get; set; }
        public string NFLTeam { get; set; }
        public string NFLTeamAndPositionLabel
        {
            get
            {
                // Throws if NFLTeam or Position is null; both must be filled before this label is
                // bound.
                return NFLTeam.Trim() + " " + Position.Trim();
            }
        }
        public string MoveButtonLabel { get; set; } = "MOVE";
        public int RosterStatus { get; set; }
        // for db lookup purposes:
        // QB, RB1, RB2, WR1, WR2, WR3, TE, FLEX1, FLEX2, FLEX3, PK, DF, IR
        public string StartingPositionCategory { get; set; }
        // get display value for starting position category
        public string StartingPositionCategoryFormatted
        {
            get
            {
                // change RBWRTE to FLEX for display purposes
                if (this.StartingPositionCategory == "RBWRTE")
                {
                    return "FLEX";
                }
                return this.StartingPositionCategory;
            }
        }
        public string NextGameOpponent { get; set; }
        public string NextGameKickoff { get; set; }
        // projected fantasy points are used for game projections and do not have any significance in and of themselves
        public decimal ProjectedFantasyPoints { get; set; }
        public string ProjectedFantasyPointsLabel
        {
            get
            {
                // Zero points shows "-" rather than "0.00", so a real zero projection cannot be
                // told apart from a missing one.
                return (this.ProjectedFantasyPoints != 0 ? this.ProjectedFantasyPoints.ToString("F2") : "-");
            }
        }
        // line up stuff
        public bool Locked { get; set; }
        public string SportsDataForeignKey { get; set; }
        public int ByeWeek { get; set; }
        public string InjuryStatus { get; set; }
        public int PositionRank { get; set; }
        public int OpponentPositionRank { get; set; }
        public decimal StartingPercentage { get; set; }
        public decimal OwnedPercentage { get; set; }
        public decimal AvgFP { get; set; }
        public decimal LastWeekFP { get; set; }
        public decimal WeekPoints { get; set; }
        public string HeadshotFileNameAndExtension { get; set; }
        public bool DroppedDuringFCFSThisWeek { get; set; }
        public string LineupActions { get; set; }
        // get the best name for this player...
        public string FirstInitialAndLastName
        {
            get
            {
                if (this.Position == "DF")
                {
                    return this.FirstName;
                }
                // Defenses keep their name in FirstName, so they skip the initial format; for
                // others, e.g. "Josh" and "Allen" give "J. Allen".
                return (String.IsNullOrEmpty(this.FirstName) ? this.LastName : this.FirstName.Substring(0, 1) + ". " + this.LastName);
            }
        }
        // for display on the page as pop ups etc
        public string FullName
        {
            get
            {
                if (this.Position == "DF")
                {
                    return this.FirstName;
                }
                return this.FirstName + " " + this.LastName;
            }
        }
        public string HeadshotImageUrl
        {
            get
            {
                // Path is the headshots folder plus a file name; the anonymous fallback replaces
                // the whole value, so it carries no folder prefix.
                string headshotFileName = SiteSettings.PlayerHeadshotsFolder;

                if (this.Position == "DF")
                {
                    // use the team logo
                    headshotFileName += this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    if (String.IsNullOrEmpty(this.SportsDataForeignKey))
                    {
                        // use default
                        headshotFileName = @"anonymous.png";
                    }
                    else
                    {
                        headshotFileName += this.SportsDataForeignKey.Trim() + ".jpg";
                    }
                }
                return headshotFileName;
            }
        }
        public string PointsWithText
        {
            get
            {
                return WeekPoints.ToString("F2") + " pts";
            }
        }
        // do not show the move when league is best ball
        public bool ShowMoveButton
        {
            get
            {
                // Best ball overrides the lock state, so no move button shows even for unlocked
                // players.
                if (this.BestBallLeague)
                {
                    return false;
                }
                return !Locked;
            }
        }
        public bool ShowLockedImage
        {
            get
            {
                return Locked;
            }
        }
        public bool ShowHereButton { get; set; }
        // flag for the unique status of the best ball lineup yes or no
        public bool BestBallLeague { get; set; }
        // for Drops implementation in the UI
        public bool ShowDropButton
        {
            get
            {
                // Hidden while the player sits in a bid group; the AddedToBidGroup setter raises
                // the change for this property.
                return !AddedToBidGroup;
            }
        }
        public bool AddedToBidGroup
        {
            get
            {
                return addedToBidGroup;
            }
            set
            {
                // Raising only on a real change avoids redundant refreshes; the dependent property
                // names must match the property names exactly.
                if (value != addedToBidGroup)
                {
                    addedToBidGroup = value;
                    NotifyPropertyChanged();
                    // this must be called to update the drop button's visibility
                    NotifyPropertyChanged("ShowDropButton");
                }
            }
        }
        // unique ID for tablet/mobile...
        public string LineupRowIdentifier
        {
            get
            {
                // Prefix keeps these row keys apart from other row kinds that share the same list.
                return @"B:" + this.PlayerID;
            }
        }
        public bool CanBeAddedToTradeDropList { get; set; } // can this player be added to a trade drop list?
        public bool AddedToTrade
        {
            get
            {
                // check to see if the player has been added to the trade offer or not
                return addedToTrade;
            }
            set
            {
                // no refresh work unless the value is different
                if (value != addedToTrade)
                {
                    addedToTrade = value;
                    NotifyPropertyChanged();
                    // these must be called to update the add button's expression
                    NotifyPropertyChanged("AddPlayerToTradeOfferButtonLabel");
                    NotifyPropertyChanged("AddPlayerToTradeOfferButtonStyle");
                }
            }
        }
        // check to see if the player is added to the drop list
        public bool AddedToDropList
        {
            get
            {
                return addedToDropList;
            }
            set
            {
                // no refresh work unless the value is different
                if (value != addedToDropList)
                {
                    addedToDropList = value;
                    NotifyPropertyChanged();
                    // update the UI
                    NotifyPropertyChanged("AddPlayerToTradeOfferDropListButtonLabel");
                    NotifyPropertyChanged("AddPlayerToTradeOfferDropListButtonStyle");
                }
            }
        }
        // add button for player - ADD/REMOVE
        // set lineup move button references
        public string AddPlayerToTradeOfferButtonLabel
        {
            get
            {
                return AddedToTrade == false ? @"ADD" : @"REMOVE";
            }
        }
        public Style AddPlayerToTradeOfferButtonStyle
        {
            get
            {
                // Resource lookups throw if the key is missing from the application resources; a
                // non-Style value gives null through the "as" cast.
                return AddedToTrade == true ? Application.Current.Resources["SetLineupMoveButtonActive"] as Style : Application.Current.Resources["SetLineupMoveButton"] as Style;
            }
        }
        // add button for drop list - ADD/REMOVE
        public string AddPlayerToTradeOfferDropListButtonLabel
        {
            get
            {
                return AddedToDropList == false ? @"DROP" : @"REMOVE";
            }
        }
        public Style AddPlayerToTradeOfferDropListButtonStyle
        {
            get
            {
                return AddedToDropList == true ? Application.Current.Resources["SetLineupMoveButtonActive"] as Style : Application.Current.Resources["SetLineupMoveButton"] as Style;
            }
        }

        // get display string for position color style  - for tablet/mobile apps
        public Style PositionColorStyle
        {
            get
            {
                // Keys on the raw Position code, so "DF" maps here while the slot style below
                // matches "DST".
                switch (this.Position.Trim())
                {
                    case "QB":
                        return Application.Current.Resources["PosColorQB"] as Style;
                    case "RB":
                        return Application.Current.Resources["PosColorRB"] as Style;
                    case "WR":
                        return Application.Current.Resources["PosColorWR"] as Style;
                    case "TE":
                        return Application.Current.Resources["PosColorTE"] as Style;
                    case "PK":
                        return Application.Current.Resources["PosColorPK"] as Style;
                    case "DF":
                        return Application.Current.Resources["PosColorDST"] as Style;
                    case "FLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    case "SUPERFLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    default:
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                }
            }
        }
        // position label adjusted for xamarin list usage
        public string PositionLabel
        {
            get
            {
                switch (this.Position.Trim())
                {
                    case "PK":
                        return @"K";
                    case "DF":
                        return @"DST";
                    default:
                        return this.Position;
                }
            }
        }
        public string BenchPositionLabel
        {
            get
            {
                return this.PositionLabel;
            }
        }
        // take the raw RosterStatus and the FCFS values to determine whether it can be dropped
        public bool CanBeDropped
        {
            get
            {
                // 3. player dropped but not locked (during FCFS timeframe) can be dropped
                // only starting players can be dropped - or dropped FCFS (one time player movement)
                // so terrible to code but 1=starting status
                if (this.RosterStatus == 1 && this.Locked == true || this.DroppedDuringFCFSThisWeek == true)
                {
                    return false;
                }
                return true;
            }
        }

        // copy info if passed in an RPVM object...
        public void FillPlayerDetails(RosteredPlayerViewModel rp)
        {
            this.FirstName = rp.FirstName;
            this.LastName = rp.LastName;
            this.Position = rp.Position;
            this.NFLTeam = rp.NFLTeam;
            this.HeadshotFileNameAndExtension = rp.HeadshotFileNameAndExtension;
        }
        // get the button style for the start position slot
        public Style PositionSlotButtonStyle
        {
            get
            {
                // Only "DST" is matched, so a player with Position "DF" falls to the FLEX style.
                switch (this.Position.Trim())
                {
                    case "QB":
                        return Application.Current.Resources["LineupMoveQBButton"] as Style;
                    case "RB":
                        return Application.Current.Resources["LineupMoveRBButton"] as Style;
                    case "WR":
                        return Application.Current.Resources["LineupMoveWRButton"] as Style;
                    case "TE":
                        return Application.Current.Resources["LineupMoveTEButton"] as Style;
                    case "PK":
                        return Application.Current.Resources["LineupMovePKButton"] as Style;
                    case "DST":
                        return Application.Current.Resources["LineupMoveDSTButton"] as Style;
                    case "FLEX":
                        return Application.Current.Resources["LineupMoveFLEXButton"] as Style;
                    case "SUPERFLEX":
                        return Application.Current.Resources["LineupMoveFLEXButton"] as Style;
                    default:
                        return Application.Current.Resources["LineupMoveFLEXButton"] as Style;
                }
            }
        }
        // get the style for the color text displayed in the starting position button
        public Style LineupMoveButtonTextStyle
        {
            get
            {
                // Locked and unlocked sets map the same codes, but their defaults fall back to the
                // QB text style, unlike the FLEX default elsewhere.
                if (this.ShowLockedImage)
                {
                    switch (this.Position.Trim())
                    {
                        case "QB":
                            return Application.Current.Resources["LineupMoveQBButtonTextLocked"] as Style;
                        case "RB":
                            return Application.Current.Resources["LineupMoveRBButtonTextLocked"] as Style;
                        case "WR":
                            return Application.Current.Resources["LineupMoveWRButtonTextLocked"] as Style;
                        case "TE":
                            return Application.Current.Resources["LineupMoveTEButtonTextLocked"] as Style;
                        case "PK":
                            return Application.Current.Resources["LineupMovePKButtonTextLocked"] as Style;
                        case "DST":
                            return Application.Current.Resources["LineupMoveDSTButtonTextLocked"] as Style;
                        case "FLEX":
                            return Application.Current.Resources["LineupMoveFLEXButtonTextLocked"] as Style;
                        case "SUPERFLEX":
                            return Application.Current.Resources["LineupMoveFLEXButtonTextLocked"] as Style;
                        default:
                            return Application.Current.Resources["LineupMoveQBButtonTextLocked"] as Style;
                    }
                }
                else
                {
                    switch (this.Position.Trim())
                    {
                        case "QB":
                            return Application.Current.Resources["LineupMoveQBButtonText"] as Style;
                        case "RB":
                            return Application.Current.Resources["LineupMoveRBButtonText"] as Style;
                        case "WR":
                            return Application.Current.Resources["LineupMoveWRButtonText"] as Style;
                        case "TE":
                            return Application.Current.Resources["LineupMoveTEButtonText"] as Style;
                        case "PK":
                            return Application.Current.Resources["LineupMovePKButtonText"] as Style;
                        case "DST":
                            return Application.Current.Resources["LineupMoveDSTButtonText"] as Style;
                        case "FLEX":
                            return Application.Current.Resources["LineupMoveFLEXButtonText"] as Style;
                        case "SUPERFLEX":
                            return Application.Current.Resources["LineupMoveFLEXButtonText"] as Style;
                        default:
                            return Application.Current.Resources["LineupMoveQBButtonText"] as Style;
                    }
                }
            }
        }
        // update property
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "" )
        {
            // Copying to a local is not done, so a handler removed on another thread between check
            // and call could cause a null call.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        // default public constructor
        public RosteredPlayerViewModel() { }
        // for sorting set lineup areas, starters on top
        public int PositionPriority
        {
            get
            {
                // Accepts both raw codes and display labels ("K", "DST"); anything else sorts last
                // at 99.
                switch (this.Position.Trim())
                {
                    case "QB":
                        return 1;
                    case "RB":
                        return 2;
                    case "WR":
                        return 3;
                    case "TE":
                        return 4;
                    case "PK":
                    case "K":
                        return 5;
                    case "DF":
                    case "DST":
                        return 6;
                    default:
                        return 99;
                }
            }
        }
        // call the default implementation
        public int CompareTo(RosteredPlayerViewModel comparePosition)
        {
            // if null is sent in then this position needs to be above the null
            if (comparePosition == null)
            {
                // Any instance sorts after null, as IComparable expects.
                return 1;
            }
            // this lineup position is greater if its priority number is higher (acs descending)
            return this.PositionPriority.CompareTo(comparePosition.PositionPriority);
        }
    }
}

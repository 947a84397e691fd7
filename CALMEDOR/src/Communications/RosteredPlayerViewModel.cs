/*
 * Holds one rostered player as the mobile views see it, combining raw API fields with computed
 * getters for labels, image paths, visibility flags and styles looked up by key in
 * Application.Current.Resources. Three trade and bid flags are CommunityToolkit observable fields,
 * so the class is partial, and the generated properties also raise change notifications for the
 * label, style and drop-button getters that depend on them. Most getters trim and switch on
 * Position, so Position must be non-null for them. PositionPriority feeds CompareTo, so a list of
 * players sorts by position from QB to defense, with unknown positions last.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

namespace CALMEDOR.Communications
{
    public partial class RosteredPlayerViewModel : ObservableObject, IComparable<RosteredPlayerViewModel>
    {
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public string PlayerID { get; set; }

        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Position { get; set; }
        public string NFLTeam { get; set; }
        /// <summary>
        /// Requires both NFLTeam and Position to be non-null, and trims each, so padded values 'XYZ
        /// ' and 'QB ' give 'XYZ QB'.
        /// </summary>
        public string NFLTeamAndPositionLabel { get { return NFLTeam.Trim() + " " + Position.Trim(); } }
        public int RosterStatus { get; set; }
        public string StartingPositionCategory { get; set; }
        /// <summary>
        /// Only the exact code 'RBWRTE' is renamed, to 'FLEX'. There is no trimming, so a padded
        /// 'RBWRTE ' passes through unchanged, and null returns null.
        /// </summary>
        public string StartingPositionCategoryFormatted
        {
            get
            {
                if (StartingPositionCategory == "RBWRTE")
                {
                    return "FLEX";
                }
                return StartingPositionCategory;
            }
        }
        public string NextGameOpponent { get; set; }
        public string NextGameKickoff { get; set; }
        public decimal ProjectedFantasyPoints { get; set; }
        /// <summary>
        /// A zero projection shows '-' instead of '0.00'. Other values use two fixed decimals, so
        /// 12.5 becomes '12.50'.
        /// </summary>
        public string ProjectedFantasyPointsLabel { get { if (ProjectedFantasyPoints != 0) { return ProjectedFantasyPoints.ToString("F2"); } else { return "-"; } } }
        public bool Locked { get; set; } = false;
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
        public bool DroppedDuringFCFSThisWeek { get; set; } = false;

        /// <summary>
        /// The name column's width budget shrinks as the injury text grows. No status gives 100;
        /// otherwise the width is 88 minus 6 per character, so a 3-character status yields 88 − 18
        /// = 70.
        /// </summary>
        public int MaxColumnWidthForNameAndInjury 
        {
            get
            {
                if(string.IsNullOrEmpty(InjuryStatus))
                {
                    return 100;
                }
                else
                {
                    int injuryLength = InjuryStatus.Length;
                    return 88 - (injuryLength * 6);
                }
            }
        }


        public string LineupActions { get; set; }
        public string FirstInitialAndLastName { get; set; }
        /// <summary>
        /// Defense entries (Position 'DF') show only FirstName; everyone else shows the first and
        /// last name joined by a space.
        /// </summary>
        public string FullName { get { if (Position == "DF") { return FirstName; } return FirstName + " " + LastName; } }
        /// <summary>
        /// Defenses use the trimmed team code plus '.png' under the headshot folder, and other
        /// players use SportsDataForeignKey plus '.jpg'. A non-defense player without that key gets
        /// the bare name 'anonymous_player.png', with no folder prefix.
        /// </summary>
        public string HeadshotImageUrl 
        {
            get 
            {
                string path = SiteSettings.PlayerHeadshotsFolder;
                if (Position == "DF")
                {
                    path = path + NFLTeam.Trim() + ".png";
                }
                else
                {
                    if(string.IsNullOrEmpty(SportsDataForeignKey))
                    {
                        path = "anonymous_player.png";
                    }
                    else
                    {
                        path = path + SportsDataForeignKey.Trim() + ".jpg";
                    }
                }
                return path;
            }
        }
        public string PointsWithText { get { return WeekPoints.ToString("F2") + " pts"; } }
        /// <summary>
        /// Best-ball leagues never show the move button; otherwise its visibility is the inverse of
        /// Locked.
        /// </summary>
        public bool ShowMoveButton { get { if(BestBallLeague) { return false; } return !Locked; } }
        public bool ShowLockedImage { get { return Locked; } }
        public bool ShowHereButton { get; set; } = false;
        public string LineupRowIdentifier { get { return "B:" + PlayerID; } }
        public bool ShowDropButton { get { return !AddedToBidGroup; } }

        /// <summary>
        /// The toolkit generates a public AddedToBidGroup property from this field. Setting it also
        /// raises PropertyChanged for ShowDropButton, its negation, so a bound drop button hides as
        /// soon as the player joins a bid group.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowDropButton))]
        bool addedToBidGroup;
        public bool CanBeAddedToTradeDropList { get; set; }
        /// <summary>
        /// Generated AddedToTrade property. A change also notifies the label and style getters
        /// below, which flip between 'ADD' with the move style and 'REMOVE' with the here style.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(AddPlayerToTradeOfferButtonLabel))]
        [NotifyPropertyChangedFor(nameof(AddPlayerToTradeOfferButtonStyle))]
        bool addedToTrade;
        public string AddPlayerToTradeOfferButtonLabel { get { if (!AddedToTrade) { return "ADD"; } return "REMOVE"; } }
        public Style AddPlayerToTradeOfferButtonStyle { get { if (AddedToTrade) { return Application.Current.Resources["SetLineupHereButton"] as Style; } return Application.Current.Resources["SetLineupMoveButton"] as Style; } }
        /// <summary>
        /// Same pattern for the drop list: 'DROP' with the move style until AddedToDropList is set,
        /// then 'REMOVE' with the here style.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(AddPlayerToTradeOfferDropListButtonLabel))]
        [NotifyPropertyChangedFor(nameof(AddPlayerToTradeOfferDropListButtonStyle))]
        bool addedToDropList;
        public string AddPlayerToTradeOfferDropListButtonLabel { get { if (!AddedToDropList) { return "DROP"; } return "REMOVE"; } }
        public Style AddPlayerToTradeOfferDropListButtonStyle { get { if (AddedToDropList) { return Application.Current.Resources["SetLineupHereButton"] as Style; } return Application.Current.Resources["SetLineupMoveButton"] as Style; } }
        /// <summary>
        /// A null Position returns null rather than a style, and unknown positions get the FLEX
        /// color. Any exception inside the try falls back to looking up the QB color style.
        /// </summary>
        public Style PositionColorStyle
        {
            get
            {
                try
                {
                    if (Position == null)
                    {
                        return null;
                    }
                    switch (Position.Trim())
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
                catch (Exception ex)
                {
                    return Application.Current.Resources["PosColorQB"] as Style;
                }
            }
        }
        public bool BestBallLeague { get; set; }
        /// <summary>
        /// Shortens 'PK' to 'K' and 'DF' to 'DST'. The switch matches on the trimmed value but the
        /// default returns Position untrimmed, so 'QB ' keeps its trailing space.
        /// </summary>
        public string PositionLabel
        {
            get
            {
                switch (Position.Trim())
                {
                    case "PK":
                        return "K";
                    case "DF":
                        return "DST";
                    default:
                        return Position;
                }
            }
        }
        public string BenchPositionLabel { get { return PositionLabel; } }
        /// <summary>
        /// A player can't be dropped while in the starting lineup and Locked, or once
        /// DroppedDuringFCFSThisWeek is set. Every other case allows dropping, including a locked
        /// bench player.
        /// </summary>
        public bool CanBeDropped
        {
            get
            {
                if ((RosterStatus == (int)Communications.RosterStatus.STARTING_LINEUP && Locked) || DroppedDuringFCFSThisWeek)
                {
 
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Copies only name, position, team and headshot file from rp; IDs, status, points and
        /// flags on this instance stay as they were. rp must be non-null.
        /// </summary>
        public void FillPlayerDetails(RosteredPlayerViewModel rp)
        {
            FirstName = rp.FirstName;
            LastName = rp.LastName;
            Position = rp.Position;
            NFLTeam = rp.NFLTeam;
            HeadshotFileNameAndExtension = rp.HeadshotFileNameAndExtension;
        }
        public Style PositionSlotButtonStyle
        {
            get
            {

                // Defenses carry Position "DF" elsewhere in this class, so "DF" matches with "DST".
                switch (Position.Trim())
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
                    case "DF":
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
        /// <summary>
        /// Chooses the locked text variant when Locked is true, since ShowLockedImage mirrors it.
        /// Unknown positions fall back to the QB text style here, while PositionSlotButtonStyle
        /// falls back to FLEX.
        /// </summary>
        public Style LineupMoveButtonTextStyle
        {
            get
            {
                if (ShowLockedImage)
                {
                    switch (Position.Trim())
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
                        case "DF":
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
                    switch (Position.Trim())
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
                        case "DF":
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
        /// <summary>
        /// Default caption for the move button; callers can replace it per row.
        /// </summary>
        public string MoveButtonLabel { get; set; } = "MOVE";

        public RosteredPlayerViewModel()
        {
        }

        /// <summary>
        /// Sort key used by CompareTo: QB 1, RB 2, WR 3, TE 4, kickers 5 under 'PK' or 'K',
        /// defenses 6 under 'DF' or 'DST', and 99 for anything else. FLEX, SUPERFLEX and unknown
        /// codes therefore sort last.
        /// </summary>
        public int PositionPriority
        {
            get
            {
                switch (Position.Trim())
                {
                    case "QB":
                        {
                            return 1;
                        }
                    case "RB":
                        {
                            return 2;
                        }
                    case "WR":
                        {
                            return 3;
                        }
                    case "TE":
                        {
                            return 4;
                        }
                    case "PK":
                        {
                            return 5;
                        }
                    case "K":
                        {
                            return 5;
                        }
                    case "DF":
                        {
                            return 6;
                        }
                    case "DST":
                        {
                            return 6;
                        }
                    default:
                        {
                            return 99;
                        }
                }
            }
        }
        /// <summary>
        /// Orders by PositionPriority alone. A WR (3) compared with a TE (4) returns a negative
        /// value, so the WR comes first. Two RBs compare equal, and because List.Sort is not stable
        /// it may leave them in any order.
        /// </summary>
        public int CompareTo(RosteredPlayerViewModel comparePosition)
        {
            // A null value means that this object is greater.
            if (comparePosition == null)
                return 1;

            else
                return this.PositionPriority.CompareTo(comparePosition.PositionPriority);
        }
    }
}

/*
 * Represents one starting-lineup slot on the mobile lineup screen, pairing a display slot label
 * with the player filling it. SlotLabelForAPI turns the display label back into the codes the API
 * uses, the reverse of the formatting in the swap view model. Both style getters pick between
 * locked and unlocked resource keys using ShowLockedImage, which comes from Player.Locked.
 * ShowMoveButton combines the best-ball flag with the player's presence, ID and lock state.
 */
using CommunityToolkit.Mvvm.Messaging;
using Newtonsoft.Json;

namespace CALMEDOR.Communications
{
    public class StartingLineupSlotViewModel
    {
        public string SlotLabel { get; set; }
        /// <summary>
        /// Translates display labels to API codes: 'DST' becomes 'DF' and 'FLEX' becomes 'RBWRTE'.
        /// Every other label, including 'PK' and 'SUPERFLEX', passes through. There is no trimming,
        /// so 'FLEX ' doesn't match and is sent as is.
        /// </summary>
        public string SlotLabelForAPI
        {
            get
            {
                switch (SlotLabel)
                {
                    case "DST":
                        {
                            return "DF";
                        }
                    case "FLEX":
                        {
                            return "RBWRTE";
                        }
                    default:
                        {
                            return SlotLabel;
                        }
                }
            }
        }
        public bool FlexPosition { get; set; }
        public bool BestBallLeague { get; set; }
        /// <summary>
        /// Null stands for an empty slot. The visibility and style getters check for null before
        /// reading Player.Locked or PlayerID.
        /// </summary>
        public RosteredPlayerViewModel Player { get; set; }
        /// <summary>
        /// The cases use display labels, so a slot holding 'DF' gets the FLEX style, as do unknown
        /// labels. An empty slot has ShowLockedImage false, so it gets the unlocked variant.
        /// SlotLabel must be non-null because it is trimmed.
        /// </summary>
        public Style StartingSlotButtonStyle 
        {
            get 
            { 
                if(ShowLockedImage)
                {
                    switch (SlotLabel.Trim())
                    {
                        case "QB":
                            return Application.Current.Resources["LineupMoveQBButtonLocked"] as Style;
                        case "RB":
                            return Application.Current.Resources["LineupMoveRBButtonLocked"] as Style;
                        case "WR":
                            return Application.Current.Resources["LineupMoveWRButtonLocked"] as Style;
                        case "TE":
                            return Application.Current.Resources["LineupMoveTEButtonLocked"] as Style;
                        case "PK":
                            return Application.Current.Resources["LineupMovePKButtonLocked"] as Style;
                        case "DST":
                            return Application.Current.Resources["LineupMoveDSTButtonLocked"] as Style;
                        case "FLEX":
                            return Application.Current.Resources["LineupMoveFLEXButtonLocked"] as Style;
                        case "SUPERFLEX":
                            return Application.Current.Resources["LineupMoveFLEXButtonLocked"] as Style;
                        default:
                            return Application.Current.Resources["LineupMoveFLEXButtonLocked"] as Style;
                    }
                }
                else
                {
                    switch (SlotLabel.Trim())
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
        }

        /// <summary>
        /// Mirrors StartingSlotButtonStyle with text resources, except that unknown labels fall
        /// back to the QB text style rather than FLEX, in both the locked and unlocked branches.
        /// </summary>
        public Style LineupMoveButtonTextStyle
        {
            get
            {
                if (ShowLockedImage)
                {
                    switch (SlotLabel.Trim())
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
                    switch (SlotLabel.Trim())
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
        /// <summary>
        /// Only 'PK' becomes 'K' and 'SUPERFLEX' becomes 'SFLX'. 'DST' and 'FLEX' are already
        /// display forms and, like every other label, come back trimmed.
        /// </summary>
        public string SlotLabelFormatted
        {
            get
            {
                switch (SlotLabel.Trim())
                {
                    case "PK":
                        {
                            return "K";
                        }
                    case "SUPERFLEX":
                        {
                            return "SFLX";
                        }
                    default:
                        {
                            return SlotLabel.Trim();
                        }
                }
            }
        }
        /// <summary>
        /// Best-ball leagues hide the button outright. Otherwise it shows only for an occupied,
        /// movable slot: Player non-null, a non-empty PlayerID and not Locked. A slot holding a
        /// default player object with no ID stays hidden.
        /// </summary>
        public bool ShowMoveButton 
        {
            get 
            {
                if(BestBallLeague)
                {
                    return false; 
                }
                return Player != null && !string.IsNullOrEmpty(Player.PlayerID) && !Player.Locked; 
            } 
        }
        /// <summary>
        /// A null Player counts as unlocked, so empty slots use the unlocked button and text
        /// styles.
        /// </summary>
        public bool ShowLockedImage { get { return Player != null && Player.Locked; } }
        /// <summary>
        /// Leaves Player null, so a new slot starts empty until the caller assigns a player and
        /// labels.
        /// </summary>
        public StartingLineupSlotViewModel() 
        { 
        }
   }
}

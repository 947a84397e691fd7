/*
 * Describes one player's lineup-move choice for the mobile screen: whether a player was found,
 * whether they start, the slot they hold, and the actions offered. The getters turn the raw slot
 * code into display text, a bench label, a button style from the application resource dictionary,
 * and a dialog title, and each one branches on Starter. The constructor leaves PlayerFound false
 * and LineupActions empty, so a new instance stands for no player until the caller fills it.
 */
namespace CALMEDOR.Communications
{
    public class LineupSwapViewModelForMobile
    {
        public bool PlayerFound { get; set; }
        public bool Starter { get; set; }
        public string StartingSlotLabel { get; set; }
        /// <summary>
        /// Maps API slot codes to display labels after trimming: 'RBWRTE' becomes 'FLEX', 'DF'
        /// becomes 'DST', 'PK' becomes 'K' and 'SUPERFLEX' becomes 'SFLX'. Any other code comes
        /// back trimmed, so 'QB ' gives 'QB'. StartingSlotLabel must be non-null because Trim is
        /// called on it.
        /// </summary>
        public string StartingSlotLabelFormatted
        {
            get
            {
                switch (StartingSlotLabel.Trim())
                {
                    case "PK":
                        {
                            return "K";
                        }
                    case "DF":
                        {
                            return "DST";
                        }
                    case "RBWRTE":
                        {
                            return "FLEX";
                        }
                    case "SUPERFLEX":
                        {
                            return "SFLX";
                        }
                    default:
                        {
                            return StartingSlotLabel.Trim();
                        }
                }
            }
        }
        public RosteredPlayerViewModel PlayerForAction { get; set; }
        public List<LineupActionForMobile> LineupActions { get; set; }
        /// <summary>
        /// Non-starters always read 'BN', so StartingSlotLabel is only read, and only needs to be
        /// non-null, when Starter is true.
        /// </summary>
        public string RosterSlotLabel
        {
            get
            {
                if (Starter)
                {
                    return StartingSlotLabelFormatted;
                }
                return "BN";
            }
        }
        public Style StartingSlotButtonStyle
        {
            get
            {
                if (Starter)
                {
                    // These cases match display labels and the "DF" API code; other API codes such as
                    // "RBWRTE" fall to the FLEX style.
                    switch (StartingSlotLabel.Trim())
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
                else
                {
                    // Every non-starter gets the FLEX style, so bench buttons look the same
                    // whatever the player's position.
                    return Application.Current.Resources["LineupMoveFLEXButton"] as Style;
                }
            }
        }
        /// <summary>
        /// Reads PlayerForAction only for non-starters, so it must be set in that case. A
        /// RosterStatus of 3 gives 'Move from IR' and any other bench status gives 'Move from
        /// Bench'.
        /// </summary>
        public string ActionPlayerMoveTitle
        {
            get
            {
                if (Starter)
                {
                    return "Move Starter";
                }
                else
                {
                    if(PlayerForAction.RosterStatus == 3)
                    {
                        return "Move from IR";
                    }
                    return "Move from Bench";
                }                
            }
        }
        public LineupSwapViewModelForMobile() 
        { 
            PlayerFound = false;
            LineupActions = new List<LineupActionForMobile>();
        }
    }    
}

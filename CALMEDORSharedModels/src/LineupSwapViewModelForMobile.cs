/*
 * Shapes one player's lineup-move screen on mobile: the player, whether they start, their slot
 * code and the list of possible actions. The slot code is turned into display text and a button
 * style taken from the application's resources.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    public class LineupSwapViewModelForMobile
    {
        public bool PlayerFound { get; set; }
        public bool Starter { get; set; }
        public string StartingSlotLabel { get; set; }
        public string StartingSlotLabelFormatted
        {
            get
            {
                // Maps stored codes to display text: PK to K, DF to DST, RBWRTE to FLEX and
                // SUPERFLEX to SFLX; other labels are only trimmed. A null StartingSlotLabel
                // throws on Trim.
                switch (StartingSlotLabel.Trim())
                {
                    case "PK": return "K";
                    case "DF": return "DST";
                    case "RBWRTE": return "FLEX";
                    case "SUPERFLEX": return "SFLX";
                    default: return StartingSlotLabel.Trim();
                }
            }
        }
        public RosteredPlayerViewModel PlayerForAction { get; set; }
        public List<LineupActionForMobile> LineupActions { get; set; }
        public string RosterSlotLabel
        {
            get
            {
                if (Starter)
                    return StartingSlotLabelFormatted;
                else
                    return "BN";
            }
        }
        public Style StartingSlotButtonStyle
        {
            get
            {
                if (Starter)
                {
                    // Matches the raw trimmed code, not the formatted label. Codes not listed, and
                    // every non-starter, get the FLEX style.
                    switch (StartingSlotLabel.Trim())
                    {
                        case "QB": return (Style)Application.Current.Resources["LineupMoveQBButton"];
                        case "RB": return (Style)Application.Current.Resources["LineupMoveRBButton"];
                        case "WR": return (Style)Application.Current.Resources["LineupMoveWRButton"];
                        case "TE": return (Style)Application.Current.Resources["LineupMoveTEButton"];
                        case "PK": return (Style)Application.Current.Resources["LineupMovePKButton"];
                        case "DST": return (Style)Application.Current.Resources["LineupMoveDSTButton"];
                        case "FLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                        case "SUPERFLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                        default: return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                    }
                }
                else
                {
                    return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                }
            }
        }
        public string ActionPlayerMoveTitle
        {
            get
            {
                if (Starter)
                {
                    return "Move Starter";
                }
                // Reached only for non-starters, where PlayerForAction must be non-null.
                // RosterStatus 3 reads as IR, and any other status reads as bench.
                if (PlayerForAction.RosterStatus == 3)
                {
                    return "Move from IR";
                }
                return "Move from Bench";
            }
        }
        /// <summary>
        /// Other members, including StartingSlotLabel and PlayerForAction, stay null until set.
        /// </summary>
        public LineupSwapViewModelForMobile()
        {
            PlayerFound = false;
            LineupActions = new List<LineupActionForMobile>();
        }
    }
}

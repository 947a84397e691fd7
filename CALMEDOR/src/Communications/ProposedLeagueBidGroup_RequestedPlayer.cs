/*
 * Holds one requested player in a proposed league bid group and turns its validation code into
 * display values. These are a position colour, an availability icon, a label style, reason text
 * and edit permission. Every display property reads Application resources or switches on
 * InvalidReasonCode alone; Valid is stored separately and none of them consult it. Because the
 * class derives from ObservableObject, only the bid amount raises change notifications, so bound
 * views update when that changes but not when the other properties do.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications
{
    public partial class ProposedLeagueBidGroup_RequestedPlayer : ObservableObject
    {
        public int LeagueID { get; set; }   
        public string PlayerID { get; set; }
        public string PlayerName { get; set; }
    
        public string Position { get; set; }

        /// <summary>
        /// Position is trimmed before matching, and a null Position counts as empty. FLEX,
        /// SUPERFLEX and any unknown code all use the FLEX colour, so a player whose Position was
        /// never set is shown as FLEX.
        /// </summary>
        public Microsoft.Maui.Controls.Style PositionColorStyle
        {
            get
            {
                // Position is trimmed before matching, and a null Position counts as empty; FLEX, SUPERFLEX
                // and unknown codes all use the FLEX colour.
                switch ((this.Position ?? string.Empty).Trim())
                {
                    case "QB": {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorQB"];
                        }
                    case "RB":
                        {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorRB"];
                        }
                    case "WR":
                        {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorWR"];
                        }
                    case "TE":
                        {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorTE"];
                        }
                    case "PK":
                        {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorPK"];
                        }
                    case "DF":
                        {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorDST"];
                        }
                    case "FLEX":
                        {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorFLEX"];
                        }
                    case "SUPERFLEX":
                        {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorFLEX"];
                        }
                    default:
                        {
                            return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorFLEX"];
                        }
                }
            }
        }

        /// <summary>
        /// The CommunityToolkit source generator turns this field into a BidAmount property that
        /// raises PropertyChanged. The constructor assigns through that generated property, so a
        /// binding sees the initial value.
        /// </summary>
        [ObservableProperty]
        public int bidAmount;

        public bool PrimaryPlayer { get; set; }

        public int Priority { get; set; }

        public bool Valid { get; set; }

        /// <summary>
        /// Editing is allowed for a valid player and also for one rejected only because the bid
        /// exceeds the balance. Every other code, including 0 (no validation performed), locks the
        /// amount.
        /// </summary>
        public bool AllowEditBidAmount
        {
            get { 
                
                switch (InvalidReasonCode)
                {
                    case ProposedLeagueBidGroupValidationReasonCode.Valid:
                        return true;

                    case ProposedLeagueBidGroupValidationReasonCode.BidAmountGreaterThanFAABBalance:
                        return true;

                    default:
                        return false;
                }

            }
            
            }

        /// <summary>
        /// Holds a ProposedLeagueBidGroupValidationReasonCode value. Codes 2 to 6 describe
        /// requested players and 100 describes drop players.
        /// </summary>
        public int InvalidReasonCode { get; set; }

        /// We're using the bulk of this object as a global view model in the bid group creation collection view
        public string LeaguePlayerAvailabilityImageSourceFilename
        {
            // Green icon for Valid, red for over-balance, and the unavailable icon for every other
            // code, including 0.
            get
            {
                var filename = string.Empty;  

                switch (InvalidReasonCode)
                {
                    case ProposedLeagueBidGroupValidationReasonCode.Valid:
                        filename = "icon_global_available_green.png";
                        break;

                    case ProposedLeagueBidGroupValidationReasonCode.BidAmountGreaterThanFAABBalance:
                        filename = "icon_global_available_red.png";
                        break;

                    default:
                        filename = "icon_global_unavailable.png";
                        break;
                }

                return filename;
            }
        }

        public Microsoft.Maui.Controls.Style LeaguePlayerAvailabilityLabelStyle
        {
            get
            {
                // Pairs with the icon above: green for Valid, red for over-balance, and the
                // unavailable style otherwise.
                switch (InvalidReasonCode)
                {
                    case ProposedLeagueBidGroupValidationReasonCode.Valid:
                        return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidLabelAvailableGreen"];

                    case ProposedLeagueBidGroupValidationReasonCode.BidAmountGreaterThanFAABBalance:
                        return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidLabelAvailableRed"];


                    default:
                        return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidLabelUnavailable"];


                }
            }
        }

        public string InvalidReason
        {
            get
            {
                var reason = string.Empty;

                // Gives short text for codes 2 to 6. Valid, 0, 100 and unknown codes return an
                // empty string.
                switch (InvalidReasonCode)
                {
                    case ProposedLeagueBidGroupValidationReasonCode.RequestedPlayerIsNotAFreeAgentInThisLeague:
                        reason = "Not a free agent";
                        break;

                    case ProposedLeagueBidGroupValidationReasonCode.RequestedPlayerDroppedThisWeek:
                        reason = "Dropped this week";
                        break;

                    case ProposedLeagueBidGroupValidationReasonCode.RequestedPlayerPlaysBeforeFAABLocksThisWeek:
                        reason = "Plays before FAAB locks";
                        break;

                    case ProposedLeagueBidGroupValidationReasonCode.RequestedSkilledPositionPlayerDroppedAfterWeek10:
                        reason = "Dropped after week 10";
                        break;

                    case ProposedLeagueBidGroupValidationReasonCode.BidAmountGreaterThanFAABBalance:
                        reason = "Bid exceed FAAB balance";
                        break;
                }

                return reason;
            }
        }

        public bool DisplayInvalidReason
        {
            get {

                var showInvalidReason = false;

                // True only for codes 2 to 5. Code 6 has text in InvalidReason but leaves this
                // false, and that case is marked by the red icon and label style instead.
                switch (InvalidReasonCode)
                {
                    case ProposedLeagueBidGroupValidationReasonCode.RequestedPlayerIsNotAFreeAgentInThisLeague:
                        showInvalidReason = true;
                        break;

                    case ProposedLeagueBidGroupValidationReasonCode.RequestedPlayerDroppedThisWeek:
                        showInvalidReason = true;
                        break; 

                    case ProposedLeagueBidGroupValidationReasonCode.RequestedPlayerPlaysBeforeFAABLocksThisWeek:
                        showInvalidReason = true;
                        break;

                    case ProposedLeagueBidGroupValidationReasonCode.RequestedSkilledPositionPlayerDroppedAfterWeek10:
                        showInvalidReason = true;
                        break;
                }

                return showInvalidReason;
            
            }
        }
        public ProposedLeagueBidGroup_RequestedPlayer()
        {
            
        }

        /// <summary>
        /// Copies identity from the global requested player and validity from the validation
        /// result. Position is not set here, so PositionColorStyle uses the FLEX colour until
        /// Position is assigned.
        /// </summary>
        public ProposedLeagueBidGroup_RequestedPlayer(int leagueID, GlobalBidGroupRequestedPlayer requestedPlayer, int bidAmount, bool primaryPlayer, int priority, ProposedLeagueBidGroupValidationResult validationResult)
        {
            LeagueID = leagueID;
            PlayerID = requestedPlayer.PlayerID;
            PlayerName = requestedPlayer.PlayerName;
            BidAmount = bidAmount;
            PrimaryPlayer = primaryPlayer;
            Priority = priority;
            Valid = validationResult.IsValid;
            InvalidReasonCode = validationResult.ValidationReasonCode;

        }
    }
}

namespace CALMEDOR.Communications
{
    /// <summary>
    /// A drop player is a roster player in a league that has been added to a bid group.
    /// This object can be used as is (direct instantiation) or inherited
    /// </summary>
    public class ProposedLeagueBidGroup_DropPlayer
    {
        public int LeagueID { get; set; }
        public string PlayerID { get; set; }

        public string PlayerName { get;  set; }

        public string Position { get;  set; }

        public Microsoft.Maui.Controls.Style PositionColorStyle { get {
                // Position is trimmed before matching, and a null Position counts as empty; FLEX, SUPERFLEX
                // and any unknown code all use the FLEX colour.
                switch ((this.Position ?? string.Empty).Trim())
                {
                    case "QB":
                        {
                            // The cast depends on the key being defined as a Style in the
                            // application resources; a missing key throws.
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
            } }

        /// <summary>
        /// Used to sort drop players on the edit bid group page
        /// </summary>
        public int Priority { get; set; }

        public bool Valid { get; set; }

        public int InvalidReasonCode { get; set; }

        /// <summary>
        /// This will be styled red if the user is originally in a league and later adds the player to IR (causing the user to go OOF).
        /// </summary>
        public Microsoft.Maui.Controls.Style LeaguePlayerAvailabilityLabelStyle
        {
            get
            {
                // Picks between two style keys from the application resources, depending on
                // whether the reason code is Valid.
                if (InvalidReasonCode == ProposedLeagueBidGroupValidationReasonCode.Valid)
                {
                    return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidLabelUnavailable"];

                }
                else
                {
                    return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["GlobalBidPlayerLabelUnavailable"];
                }
            }
        }

        public string PriorityLabel
        {
            get
            {
                // Zero means no priority has been given yet, so the label stays blank until
                // SetUpDownDropButtonVisibility numbers the player.
                if (Priority == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return Priority.ToString();
                }
            }
        }

        /// <summary>
        /// True if this drop player object is able to go up the preferential bid processing
        /// </summary>
        public bool ShowUpButton { get; set; }

        /// <summary>
        /// True if this drop player object is able to go down the  preferential bid processing
        /// </summary>
        public bool ShowDownButton { get; set; }

        public ProposedLeagueBidGroup_DropPlayer Copy()
        {
            // Shallow copy; reference members such as strings are shared, which is fine because
            // they are not changed in place.
            return (ProposedLeagueBidGroup_DropPlayer)this.MemberwiseClone();
        }

        public ProposedLeagueBidGroup_DropPlayer()
        {
        }

        /// <summary>
        /// Player has been added to a Global Bid Group BUT player not previously on user's roster (so it can't be dropped by the system)
        /// </summary>
        public ProposedLeagueBidGroup_DropPlayer(int leagueID, GlobalBidGroupDropPlayer dropPlayer, int priority, ProposedLeagueBidGroupValidationResult validationResult)
        {
            LeagueID = leagueID;
            PlayerID = dropPlayer.PlayerID;
            PlayerName = dropPlayer.PlayerName;
            Priority = priority;
            Valid = validationResult.IsValid;
            InvalidReasonCode = validationResult.ValidationReasonCode;

        }

        /// <summary>
        /// Player has not been added to the Global Bid Group. The player is on the user's roster and will be up for grabs
        /// </summary>
        public ProposedLeagueBidGroup_DropPlayer(int leagueID, CreateGlobalBidGroupVM_RosteredPlayer rosteredPlayer, int priority)
        {
            LeagueID = leagueID;
            PlayerID = rosteredPlayer.PlayerID;
            PlayerName = rosteredPlayer.PlayerName;
            Priority = priority;
            Valid = true;
            InvalidReasonCode = ProposedLeagueBidGroupValidationReasonCode.Valid;

        }

    }
}

/*
 * Defines the shared models behind challenge lineups and player pools. StartingLineupSlot holds
 * one lineup position and, through INotifyPropertyChanged, re-announces all of its display flags
 * whenever its Player is replaced; the configuration models place roster players into these slots.
 * The two player types compute display names, headshot paths and Xamarin.Forms styles from their
 * position code. Styles come from Application.Current.Resources and image folders from
 * SiteSettings, so those getters need a running application with the named resources.
 * PlayerSearchPagedResult wraps one page of pool players.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using System.ComponentModel;
using CALMEDOR.Shared.Resources;


namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Position code and label; the code is what slot matching, styles and headshot rules compare
    /// against.
    /// </summary>
    public class Position
    {
        public string PositionCode { get; set; }
        public string PositionLabel { get; set; }
   
    }

    /// <summary>
    /// One lineup position. Non-flex slots accept players whose position code equals
    /// PositionCategoryCode, and flex slots accept any code in PositionsAllowedAtSlot. Replacing
    /// Player raises change events for Player and for every flag derived from it.
    /// </summary>
    public class StartingLineupSlot : INotifyPropertyChanged
    {
        public string SlotLabel { get; set; }
        public string PositionCategoryCode { get; set; }
        public bool FlexPosition { get; set; }
        /// <summary>
        /// Never initialised here; flex placement calls Exists on it, so flex slots need a non-null
        /// list.
        /// </summary>
        public List<string> PositionsAllowedAtSlot { get; set; }
        /// <summary>
        /// Read only by the two PC button flags; setting it raises no change event, so those flags
        /// refresh only when Player changes.
        /// </summary>
        public bool PCRostersLocked { get; set; }

        /// <summary>
        /// A blank placeholder player, with a null or empty PlayerID, counts as empty, the same as
        /// a null Player.
        /// </summary>
        public bool SlotFilled
        {
            get
            {
                return(Player != null && !string.IsNullOrEmpty(Player.PlayerID));
            }
        }

        CALMEDORChallengeRosteredPlayerVM player;

        public CALMEDORChallengeRosteredPlayerVM Player
        {
            get
            {
                return (player); 
            }
            set
            {
                // The comparison is by reference, since the player type defines no equality;
                // assigning the same instance raises nothing, while a different instance with
                // equal values raises every event.
                if(value != player)
                {
                    player = value;
                    // The empty-argument call reports "Player" through CallerMemberName; the later
                    // calls name each derived flag, so a new Player-dependent property needs its
                    // own line here.
                    NotifyPropertyChanged();
                    NotifyPropertyChanged(nameof(SlotFilled));
                    NotifyPropertyChanged(nameof(ShowPlayerInfo));
                    NotifyPropertyChanged(nameof(ShowEmptySlotLabel));
                    NotifyPropertyChanged(nameof(ShowLockedImage));
                    NotifyPropertyChanged(nameof(ShowAddButton));
                    NotifyPropertyChanged(nameof(ShowDeleteButton));
                    NotifyPropertyChanged(nameof(ShowPCAddButton));
                    NotifyPropertyChanged(nameof(ShowPCDeleteButton));
                }
            }
        }

        /// <summary>
        /// Chooses a button style by trimmed SlotLabel; FLEX, SUPERFLEX and any unknown label share
        /// the FLEX style. Needs a non-null SlotLabel and the named keys in the running
        /// application's resources.
        /// </summary>
        public Style PositionSlotButtonStyle
        {
            get
            {
                switch (this.SlotLabel.Trim())
                {
                    case "QB":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMoveQBButton"]);

                    case "RB":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMoveRBButton"]);

                    case "WR":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMoveWRButton"]);

                    case "TE":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMoveTEButton"]);

                    case "PK":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMovePKButton"]);

                    case "DST":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMoveDSTButton"]);

                    case "FLEX":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMoveFLEXButton"]);

                    case "SUPERFLEX":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMoveFLEXButton"]);

                    default:
                        return (Style)(Xamarin.Forms.Application.Current.Resources["LineupMoveFLEXButton"]);
                }
            }
        }

        /// <summary>
        /// ShowAddButton and ShowEmptySlotLabel run the same test; the delete button also requires
        /// the player to be unlocked, while a locked player shows the lock image.
        /// </summary>
        public bool ShowPlayerInfo { get { return (this.Player != null && !String.IsNullOrEmpty(this.Player.PlayerID)); } }
        public bool ShowEmptySlotLabel { get { return (this.Player == null || String.IsNullOrEmpty(this.Player.PlayerID)); } }
        public bool ShowLockedImage { get { return (this.Player != null && this.Player.Locked); } }
        public bool ShowAddButton { get { return (this.Player == null || String.IsNullOrEmpty(this.Player.PlayerID)); } }
        public bool ShowDeleteButton { get { return (this.Player != null && !String.IsNullOrEmpty(this.Player.PlayerID) && !this.Player.Locked); } }
        /// <summary>
        /// A true PCRostersLocked hides both PC buttons whatever the slot holds; otherwise add
        /// shows for an empty slot and delete for a filled one, ignoring the player's own Locked
        /// flag.
        /// </summary>
        public bool ShowPCAddButton 
        { 
            get 
            {
                if (this.PCRostersLocked == true)
                {
                    return (false);
                }
                else
                {
                    return (this.Player == null || String.IsNullOrEmpty(this.Player.PlayerID));
                }
            } 
        }
        public bool ShowPCDeleteButton 
        { 
            get 
            {
                if (this.PCRostersLocked == true)
                {
                    return (false);
                }
                else
                {
                    return (this.Player != null && !String.IsNullOrEmpty(this.Player.PlayerID)); 
                }
            } 
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


    }

    /// <summary>
    /// One page of pool players; Players starts empty and the count at zero, while PageNumber keeps
    /// its default of zero.
    /// </summary>
    public class PlayerSearchPagedResult
    {
        public List<CALMEDORChallengePlayerPoolPlayerVM> Players { get; set; }
        public int ResultSetRecordCount { get; set; }
        public int PageNumber { get; set; }

        public PlayerSearchPagedResult()
        {
            this.Players = new List<CALMEDORChallengePlayerPoolPlayerVM>();
            this.ResultSetRecordCount = 0;
        }

    }

    /// <summary>
    /// Roster entry used in lineup slots; its PlayerID is the emptiness test behind every slot
    /// flag.
    /// </summary>
    public class CALMEDORChallengeRosteredPlayerVM
    {
        /// <summary>
        /// The insert methods read this only for starters: "RBWRTE" in any case requests a flex
        /// slot, and any other non-blank value sends the player to a slot matching its position
        /// code.
        /// </summary>
        public string StartingSlot { get; set; }
        string playerID = string.Empty;
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Position Position { get; set; }
        public string PositionLabel { get; set; }
        public string NFLTeamLabel { get; set; }
        public string SportsDataForeignKey { get; set; }
        public int RosterStatus { get; set; }
        public bool Locked { get; set; }
        public decimal ProjectedFantasyPoints { get; set; }

        /// <summary>
        /// Checks run in order: a missing SportsDataForeignKey gives the bare
        /// "anonymous_player.png" without the folder prefix; position "DF" uses the trimmed
        /// NFLTeamLabel with .png; anything else uses the trimmed key with .jpg. For key " 123 "
        /// and code "QB", the result is the folder plus "123.jpg". The DF test here compares the
        /// untrimmed code.
        /// </summary>
        public string HeadshotImageUrl
        {
            get
            {
                string headshotImage = SiteSettings.PlayerHeadshotsFolder;

                if (string.IsNullOrEmpty(this.SportsDataForeignKey))
                    headshotImage = "anonymous_player.png";
                else if (this.Position.PositionCode == "DF")
                    headshotImage = headshotImage + this.NFLTeamLabel.Trim() + ".png";
                else
                    headshotImage = headshotImage + this.SportsDataForeignKey.Trim() + ".jpg";

                return (headshotImage);
            }
        }

        /// <summary>
        /// DF entries return FirstName alone. Otherwise an empty FirstName gives LastName, and
        /// FirstName "Abc" with LastName "Xyz" gives "A. Xyz". Position must be non-null.
        /// </summary>
        public string FirstInitialAndLastName
        {
            get
            {
                if (this.Position.PositionCode.Trim() == "DF")
                    return (this.FirstName);
                else
                    if (string.IsNullOrEmpty(this.FirstName))
                    return (this.LastName);
                else
                    return (this.FirstName.Substring(0, 1) + ". " + this.LastName);
            }
        }

        /// <summary>
        /// Code "DF" maps to the DST colour; FLEX, SUPERFLEX and any unknown code share the FLEX
        /// colour.
        /// </summary>
        public Style PositionColorStyle
        {
            get
            {
                switch (this.Position.PositionCode.Trim())
                {
                    case "QB":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorQB"]);

                    case "RB":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorRB"]);

                    case "WR":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorWR"]);

                    case "TE":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorTE"]);

                    case "PK":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorPK"]);

                    case "DF":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorDST"]);

                    case "FLEX":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorFLEX"]);

                    case "SUPERFLEX":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorFLEX"]);

                    default:
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorFLEX"]);
                }
            }
        }

        public string InjuryStatus { get; set; }
        public string InjuryDescription { get; set; }

    }

    /// <summary>
    /// Player pool row with the same name, headshot and colour rules as the rostered type, plus
    /// next-game fields, FullName, and add-button logic driven by two roster flags that the caller
    /// sets.
    /// </summary>
    public class CALMEDORChallengePlayerPoolPlayerVM
    {
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Position Position { get; set; }

        public string PositionLabel { get; set; }
        public string NFLTeamLabel { get; set; }
        public string NextOpponent { get; set; }
        public string NextMatch { get; set; }
        public string SportsDataForeignKey { get; set; }
        public int RosterStatus { get; set; }
        public bool Locked { get; set; }
        public decimal ProjectedFantasyPoints { get; set; }

        public string HeadshotImageUrl
        {
            get
            {
                string headshotImage = SiteSettings.PlayerHeadshotsFolder;

                if (string.IsNullOrEmpty(this.SportsDataForeignKey))
                    headshotImage = "anonymous_player.png";
                else if(this.Position.PositionCode == "DF")
                    headshotImage = headshotImage + this.NFLTeamLabel.Trim() + ".png";
                else
                    headshotImage = headshotImage + this.SportsDataForeignKey.Trim() + ".jpg";

                return (headshotImage);
            }
        }

        public string FirstInitialAndLastName
        {
            get
            {
                if (this.Position.PositionCode.Trim() == "DF")
                    return (this.FirstName);
                else
                    if (string.IsNullOrEmpty(this.FirstName))
                    return (this.LastName);
                else
                    return (this.FirstName.Substring(0, 1) + ". " + this.LastName);
            }
        }

        /// <summary>
        /// No empty check here, so a null FirstName with LastName "Xyz" yields " Xyz" with a
        /// leading space.
        /// </summary>
        public string FullName
        {
            get
            {
                if (this.Position.PositionCode.Trim() == "DF")
                    return (this.FirstName);
                else
                    return (this.FirstName + " " + this.LastName);
            }
        }

        public Style PositionColorStyle
        {
            get
            {
                switch (this.Position.PositionCode.Trim())
                {
                    case "QB":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorQB"]);

                    case "RB":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorRB"]);

                    case "WR":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorWR"]);

                    case "TE":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorTE"]);

                    case "PK":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorPK"]);

                    case "DF":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorDST"]);

                    case "FLEX":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorFLEX"]);

                    case "SUPERFLEX":
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorFLEX"]);

                    default:
                        return (Style)(Xamarin.Forms.Application.Current.Resources["PosColorFLEX"]);
                }
            }
        }

        public string InjuryStatus { get; set; }
        public string InjuryDescription { get; set; }

        public bool PlayerOnTeamRoster { get; set; }
        public bool NFLTeamPlayerOnTeamRoster { get; set; }

        public bool ShowLockedImage { get { return (this.Locked); } }
        /// <summary>
        /// Add shows only when the player is unlocked and both roster flags are false;
        /// ShowLockedImage simply mirrors Locked.
        /// </summary>
        public bool ShowAddButton { get { return (this.Locked == false && this.PlayerOnTeamRoster == false && this.NFLTeamPlayerOnTeamRoster == false); } }
    }
}

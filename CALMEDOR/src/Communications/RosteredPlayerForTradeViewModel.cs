/*
 * Models one rostered player in the trade screens, with display helpers for image, name and
 * position colour. Two toolkit-generated flags, one for the trade offer and one for the drop list,
 * each drive a button's label and style through change notifications. Nothing ties the two flags
 * together, so a player can be marked for both. FillPlayerDetails copies display fields from
 * another instance and leaves identity and both flags unchanged.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;


namespace CALMEDOR.Communications
{
    public partial class RosteredPlayerForTradeViewModel : ObservableObject
    {
        public int TeamID { get; set; }
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Position { get; set; }
        public string NFLTeam { get; set; }
        public string NextGameOpponent { get; set; }
        public string NextGameKickoff { get; set; }
        public decimal AvgFantasyPoints { get; set; }
        public decimal OwnedPercentage { get; set; }
        public string InjuryStatus { get; set; }
        public string SportsDataForeignKey { get; set; }
        /// <summary>
        /// The generated AddedToTrade property notifies the trade button's label and style whenever
        /// it changes.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(
            nameof(AddPlayerToTradeOfferButtonLabel),
            nameof(AddPlayerToTradeOfferButtonStyle)
        )]
        private bool addedToTrade;
        /// <summary>
        /// The generated AddedToDropList property notifies the drop-list button's label and style
        /// in the same way.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(
            nameof(AddPlayerToTradeOfferDropListButtonLabel),
            nameof(AddPlayerToTradeOfferDropListButtonStyle)
        )]
        private bool addedToDropList;

        /// <summary>
        /// For "DF", the trimmed team code plus ".png" goes under the headshots folder. With no
        /// data key, the result is the bare "anonymous_player.png" without the folder. Otherwise
        /// the trimmed key plus ".jpg" goes under the folder.
        /// </summary>
        public string HeadshotImageUrl
        {
            get
            {
                string url = SiteSettings.PlayerHeadshotsFolder;

                // DEF is the only position with no headshot
                if (Position == "DF")
                {
                    url = url + NFLTeam.Trim() + @".png";
                }
                else if (string.IsNullOrEmpty(SportsDataForeignKey))
                {
                    url = "anonymous_player.png";
                }
                else
                {
                    url = url + SportsDataForeignKey.Trim() + @".jpg";
                }

                return url;
            }
        }

        /// <summary>
        /// "DF" returns FirstName unchanged. An empty first name returns only LastName. Otherwise
        /// the first letter is joined to the last name, so "Ann" and "Ray" give "A. Ray". Position
        /// is compared untrimmed here, so "DF " does not match.
        /// </summary>
        public string FirstInitialAndLastName
        {
            get
            {
                if (Position == "DF")
                {
                    return FirstName;
                }

                if (string.IsNullOrEmpty(FirstName))
                {
                    return LastName;
                }

                return FirstName.Substring(0, 1) + ". " + LastName;
            }
        }

        /// <summary>
        /// Position is trimmed and compared case-sensitively, and Position must not be null. "DF"
        /// maps to PosColorDST. "FLEX", "SUPERFLEX" and any unmatched code all get PosColorFLEX, so
        /// an unknown position still gets a style.
        /// </summary>
        public Style PositionColorStyle
        {
            get
            {
                if (Position.Trim() == "QB")
                {
                    return (Style)Application.Current.Resources["PosColorQB"];
                }

                if (Position.Trim() == "RB")
                {
                    return (Style)Application.Current.Resources["PosColorRB"];
                }

                if (Position.Trim() == "WR")
                {
                    return (Style)Application.Current.Resources["PosColorWR"];
                }

                if (Position.Trim() == "TE")
                {
                    return (Style)Application.Current.Resources["PosColorTE"];
                }

                if (Position.Trim() == "PK")
                {
                    return (Style)Application.Current.Resources["PosColorPK"];
                }

                if (Position.Trim() == "DF")
                {
                    return (Style)Application.Current.Resources["PosColorDST"];
                }

                if (Position.Trim() == "FLEX")
                {
                    return (Style)Application.Current.Resources["PosColorFLEX"];
                }

                if (Position.Trim() == "SUPERFLEX")
                {
                    return (Style)Application.Current.Resources["PosColorFLEX"];
                }

                return (Style)Application.Current.Resources["PosColorFLEX"];
            }
        }

        /// <summary>
        /// Shows "TRADE" until the player is added and "ADDED" after.
        /// </summary>
        public string AddPlayerToTradeOfferButtonLabel
        {
            get
            {
                if (AddedToTrade == false)
                {
                    return "TRADE";
                }
                else
                {
                    return "ADDED";
                }
            }
        }

        /// <summary>
        /// Uses the move style before the player is added and the here style after. The "as" cast
        /// gives null if the resource is not a Style.
        /// </summary>
        public Style AddPlayerToTradeOfferButtonStyle
        {
            get
            {
                if (AddedToTrade == false)
                {
                    return Application.Current.Resources["SetLineupMoveButton"] as Style;
                }
                else
                {
                    return Application.Current.Resources["SetLineupHereButton"] as Style;
                }
            }

        }

        /// <summary>
        /// Shows "DROP" until the player is on the drop list and "REMOVE" after, so the button
        /// reads as the next action.
        /// </summary>
        public string AddPlayerToTradeOfferDropListButtonLabel
        {
            get
            {
                if (AddedToDropList == false)
                {
                    return "DROP";
                }
                else
                {
                    return "REMOVE";
                }
            }
        }

        /// <summary>
        /// Uses the same two styles as the trade button, chosen by AddedToDropList.
        /// </summary>
        public Style AddPlayerToTradeOfferDropListButtonStyle
        {
            get
            {
                if (AddedToDropList == false)
                {
                    return Application.Current.Resources["SetLineupMoveButton"] as Style;
                }
                else
                {
                    return Application.Current.Resources["SetLineupHereButton"] as Style;
                }
            }

        }

        /// <summary>
        /// Copies name, position, team, image key, next game and average points. TeamID, PlayerID,
        /// OwnedPercentage, InjuryStatus and both flags keep their current values.
        /// </summary>
        public void FillPlayerDetails(RosteredPlayerForTradeViewModel rp)
        {
            FirstName = rp.FirstName;
            LastName = rp.LastName;
            Position = rp.Position;
            NFLTeam = rp.NFLTeam;
            SportsDataForeignKey = rp.SportsDataForeignKey;
            NextGameOpponent = rp.NextGameOpponent;
            NextGameKickoff = rp.NextGameKickoff;
            AvgFantasyPoints = rp.AvgFantasyPoints;

        }

    }
}

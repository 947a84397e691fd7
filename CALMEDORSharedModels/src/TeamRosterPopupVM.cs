/*
 * Models a team-roster popup. TeamRosterPopupVM carries the league and team heading plus a list of
 * player rows. Each TeamRosterPopupPlayerVM turns its raw slot, position, team and key strings
 * into display text, image paths and Xamarin.Forms styles, which are looked up by key in
 * Application.Current.Resources. The style lookups use "as", so a key that is missing or does not
 * hold a Style yields null rather than an exception.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    // use this for the display of the object through a code list
    public class TeamRosterPopupVM
    {
        // heading
        public string LeagueName { get; set; }
        public string TeamName { get; set; }
        // player list
        public List<TeamRosterPopupPlayerVM> Players { get; set; }
        public TeamRosterPopupVM()
        {
            // Players starts as an empty list, so callers can add rows or bind to it without a
            // null check; the public setter can still replace it.
            this.Players = new List<TeamRosterPopupPlayerVM>();
        }
    }
    // row-level detail
    public class TeamRosterPopupPlayerVM
    {
        // slot
        public string StartingSlot { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Position { get; set; }
        public string NFLTeam { get; set; }
        public decimal FantasyPoints { get; set; }
        public string GameStatus { get; set; }
        public string SportsDataForeignKey { get; set; }
        public string FirstInitialAndLastName
        {
            get
            {
                // This "DF" test compares Position without trimming, unlike the style switch
                // below. Any other position gives an initial and surname, e.g. "Tom"/"Brady" gives
                // "T. Brady"; a null or empty FirstName returns LastName alone.
                if (this.Position == "DF")
                {
                    return this.FirstName;
                }

                return (String.IsNullOrEmpty(this.FirstName) ? this.LastName : this.FirstName.Substring(0, 1) + ". " + this.LastName);
            }
        }
        public string HeadshotImageUrl
        {
            get
            {
                // set prefix then suffix
                string headshotFileName = SiteSettings.PlayerHeadshotsFolder;

                // A defense uses a team logo: "KC " becomes the headshots folder plus "KC.png".
                if (this.Position == "DF")
                {
                    // use the team logo
                    headshotFileName += this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    // With no key, the bare "anonymous.png" is returned without the folder prefix,
                    // so the caller gets a relative name rather than a folder path.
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
        // get the button style for the start position slot
        public Style StartingSlotButtonStyle
        {
            get
            {
                // StartingSlot must be non-null because Trim is called on it. Slot values that are
                // not listed fall through to the FLEX button style.
                switch (this.StartingSlot.Trim())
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
        public string SlotLabelFormatted
        {
            get
            {
                // Shortens long labels for the slot button: "PK" becomes "K" and "SUPERFLEX"
                // becomes "SFLX". Any other slot is returned trimmed, e.g. "WR " gives "WR".
                switch (this.StartingSlot.Trim())
                {
                    case "PK":
                        return @"K";
                    case "SUPERFLEX":
                        return @"SFLX";
                    default:
                        return this.StartingSlot.Trim();
                }
            }
        }
        // get display string for position color style  - for tablet/mobile apps
        public Style PositionColorStyle
        {
            get
            {
                // Position is matched after trimming, and "DF" maps to the DST colour. Unknown
                // values get the FLEX colour, and a null Position throws on Trim.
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
        public TeamRosterPopupPlayerVM() { }
    }
}

/*
 * Carries one draft pick, with its round, pick, owning team and player, and derives display
 * strings and styles from it. The read-only properties recompute on every read. They map the
 * position code to a label and a resource Style, build name variants, and compose the headshot
 * path from SiteSettings.PlayerHeadshotsFolder. Position must be non-null for the label, colour
 * and combined team properties, since each calls a method on it.
 */
using Newtonsoft.Json;
using System;

namespace CALMEDOR.Communications
{
    public class DraftPickForMobile
    {
        public int DraftRound { get; set; }
        public int DraftRoundPick { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string Position { get; set; }

        public string PositionLabel
        {
            get
            {
                // The code is trimmed before it is compared, so "PK " still becomes "K". Unmatched
                // codes are returned as stored, untrimmed.
                switch (this.Position.Trim())
                {
                    case "PK":
                        return "K";
                    case "DF":
                        return "DST";

                    default:
                        return this.Position;
                }
            }
        }

        public Style PositionColor
        {
            get
            {
                // Matching uses the lower-cased code, so "QB" and "qb" both pick PosColorQB. Any
                // code outside the six listed gets PosColorFLEX. The as cast yields null if the
                // resource is not a Style.
                switch (this.Position.ToLower())
                {
                    case "qb":
                        return Application.Current.Resources["PosColorQB"] as Style;
                    case "rb":
                        return Application.Current.Resources["PosColorRB"] as Style;
                    case "wr":
                        return Application.Current.Resources["PosColorWR"] as Style;
                    case "te":
                        return Application.Current.Resources["PosColorTE"] as Style;
                    case "pk":
                        return Application.Current.Resources["PosColorPK"] as Style;
                    case "df":
                        return Application.Current.Resources["PosColorDST"] as Style;


                    default:
                        return Application.Current.Resources["PosColorFLEX"] as Style;

                }
            }
        }



        public string NFLTeam { get; set; }

        public string NFLTeamAndPositionLabel
        {
            get { return this.NFLTeam.Trim() + " " + this.Position.Trim(); }
        }

        public string ByeWeek { get; set; }

        //FK to external source contianing headshots of all players
        public string SportsDataForeignKey { get; set; }

        public string FullName
        {
            get
            {
                // A "DF" entry shows only FirstName. Other positions join first and last name with
                // one space.
                if (this.Position == "DF")
                    return FirstName;

                return FirstName + " " + LastName;
            }
        }

        public string FirstInitialAndLastName
        {
            get
            {
                if (this.Position == "DF")
                    return FirstName;

                // Example: FirstName "Sam" and LastName "Lee" give "S. Lee". A null or empty first
                // name yields the last name alone.
                if (String.IsNullOrEmpty(FirstName))
                    return LastName;
                else
                    return FirstName.Substring(0, 1) + ". " + LastName;
            }
        }


        //ImageURL for updating draft history page and raklly set pages
        public string HeadshotImageUrl
        {
            get
            {

                string headshotImageUrl;
                headshotImageUrl = SiteSettings.PlayerHeadshotsFolder;
                // A "DF" entry uses its NFL team code as a .png name in the headshot folder. A
                // player with no SportsDataForeignKey falls back to "anonymous_player.png" with no
                // folder prefix. Otherwise the trimmed key names a .jpg in that folder.
                if (this.Position == "DF")
                {
                    headshotImageUrl = headshotImageUrl + this.NFLTeam.Trim() + ".png";
                }
                else if (String.IsNullOrEmpty(SportsDataForeignKey))
                {
                    headshotImageUrl = "anonymous_player.png";
                }
                else
                {
                    headshotImageUrl = headshotImageUrl + this.SportsDataForeignKey.Trim() + ".jpg";
                }


                return headshotImageUrl;
            }
        }

        //LABELS
        public string PickLabel
        {
            get
            {
                // Round zero shows as a dash. Otherwise the numbers are joined without padding:
                // round 2, pick 4 gives "2.4", and pick 10 gives "2.10".
                if (DraftRound == 0)
                {
                    return " - ";  //so last pick of round does not look  like 'x.16' - we want to show a dash
                }
                else
                {
                    return DraftRound.ToString() + "." + DraftRoundPick.ToString();  //2.04 or 2.10
                }
            }
        }

    }
}

/*
 * Holds a player who has already been drafted: identity, NFL team, bye week, injury status, and
 * the round and pick at which they were taken. It derives display values from these on every read.
 * The position code drives the short label, the resource Style and the naming rules. The headshot
 * path joins SiteSettings.PlayerHeadshotsFolder with either the team code or SportsDataForeignKey.
 */
using Newtonsoft.Json;

namespace CALMEDOR.Communications
{
    public class DraftRoomMobileVM_DraftedPlayer
    {
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }

        public string Position { get; set; }
        public string PositionLabel
        {
            get { 
                // "PK" and "DF" are matched after trimming and become "K" and "DST". Anything else
                // is returned unchanged, including surrounding spaces.
                switch(this.Position.Trim())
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

        public Style PositionColor{
            get
            {
                // The lower-cased code selects one of six position styles, and any other code
                // falls through to PosColorFLEX. A resource that is not a Style comes back as null
                // because of the as cast.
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
            // Both parts are trimmed and joined with one space, for example "ABC " and "WR" give
            // "ABC WR". Both must be non-null.
            get { return this.NFLTeam.Trim() + " " + this.Position.Trim(); }
        }

        public int ByeWeek { get; set; }

        public int DraftedRound { get; set; }
        public int DraftedRoundPick { get; set; }

        public string FullName
        {
            get
            {
                // "DF" entries keep the whole display name in FirstName, so LastName is not
                // appended for them.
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

                // The first letter of FirstName plus ". " precedes the last name, so "Sam" and
                // "Lee" give "S. Lee". With no first name, only LastName is returned.
                if (String.IsNullOrEmpty(FirstName))
                    return LastName;
                else
                    return FirstName.Substring(0,1) + ". " + LastName;
            }
        }

        public string InjuryStatus { get; set; }

        //FK to external source contianing headshots of all players
        public string SportsDataForeignKey { get; set; }
        public string HeadshotFileNameAndExtension { get; set; }


        public string HeadshotImageUrl
        {
            get {
                string headshotImageUrl;
                headshotImageUrl = SiteSettings.PlayerHeadshotsFolder;
                // There are three outcomes. "DF" gives folder + trimmed NFLTeam + ".png". A
                // missing key gives the bare "anonymous_player.png". Otherwise it gives folder +
                // trimmed SportsDataForeignKey + ".jpg".
                if (this.Position == "DF")
                {
                    headshotImageUrl = headshotImageUrl + this.NFLTeam.Trim() + ".png";
                }
                else if(String.IsNullOrEmpty(SportsDataForeignKey))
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
                // DraftedRound zero shows " - ". Other picks print both numbers unpadded, so round
                // 3, pick 7 gives "3.7".
                if (DraftedRound == 0)
                {
                    return " - "; //so last pick of round does not look  like 'x.16' - we want to show a dash
                }
                else
                {
                    return DraftedRound.ToString() + "." + DraftedRoundPick.ToString(); //2.04 or 2.10
                }
            }
        }
    }
}

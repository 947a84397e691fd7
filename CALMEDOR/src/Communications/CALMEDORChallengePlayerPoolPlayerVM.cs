/*
 * Display model for one player in a challenge player pool. It derives image URLs, name labels, a
 * position color style and add/lock visibility from its raw fields. Team defenses (position code
 * "DF") are handled specially: the name is just FirstName, and the headshot is a team image keyed
 * by NFLTeamLabel. The style and headshot getters read SiteSettings and the MAUI application
 * resources on every access, so they need a running Application with those keys defined. Position
 * must be set before any name or style property is read.
 */
namespace CALMEDOR.Communications
{
    public class CALMEDORChallengePlayerPoolPlayerVM
    {
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Position Position { get; set; }
        public string PositionLabel { get; set; }
        public string HeadshotImageUrl
        {
            get
            {
                string headshotsFolder = SiteSettings.PlayerHeadshotsFolder;

                string url;

                // A missing foreign key is checked before the DF test, so even a defense with no
                // key gets the anonymous image, which carries no folder prefix. For example, a key
                // "12345 " yields the folder plus "12345.jpg" after trimming.
                if (string.IsNullOrEmpty(this.SportsDataForeignKey))
                    url = "anonymous_player.png";
                else if (this.Position.PositionCode == "DF")
                    url = headshotsFolder + this.NFLTeamLabel.Trim() + ".png";
                else
                    url = headshotsFolder + this.SportsDataForeignKey.Trim() + ".jpg";

                return url;
            }
        }
        public string FirstInitialAndLastName
        {
            get
            {
                // For DF only FirstName is returned. Otherwise FirstName "Sam" and LastName "Lee"
                // give "S. Lee".
                if (this.Position.PositionCode.Trim() == "DF")
                    return FirstName;
                else
                {
                    // Substring would fail on an empty or null FirstName, so LastName alone is
                    // returned then.
                    if (string.IsNullOrEmpty(this.FirstName))
                        return this.LastName;
                    else
                        return FirstName.Substring(0, 1) + ". " + this.LastName;
                }
            }
        }
        public string FullName
        {
            get
            {
                if (this.Position.PositionCode.Trim() == "DF")
                    return FirstName;
                else
                {
                    // No empty-name handling here: a null FirstName concatenates as empty, so
                    // "Lee" alone becomes " Lee" with a leading space.
                    return FirstName + " " + this.LastName;
                }
            }
        }
        /// <summary>
        /// Used as the defense headshot file name, so it must be non-null for DF players that have
        /// a foreign key.
        /// </summary>
        public string NFLTeamLabel { get; set; }
        public Microsoft.Maui.Controls.Style PositionColorStyle
        {
            get
            {
                // DEF, SUPERFLEX, FLEX

                Microsoft.Maui.Controls.Style sty = null;

                // Each code maps to a PosColor* resource. DF uses PosColorDST, while FLEX,
                // SUPERFLEX and any unrecognised code share PosColorFLEX. The hard cast throws if
                // the resource is not a Style.
                switch (this.Position.PositionCode.Trim())
                {
                    case "QB":
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorQB"];
                        break;

                    case "RB":
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorRB"];
                        break;

                    case "WR":
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorWR"];
                        break;

                    case "TE":
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorTE"];
                        break;

                    case "PK":
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorPK"];
                        break;

                    case "DF":
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorDST"];
                        break;
                    case "FLEX":
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorFLEX"];
                        break;
                    case "SUPERFLEX":
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorFLEX"];
                        break;
                    default:
                        sty = (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["PosColorFLEX"];
                        break;
                }

                return sty;
            }
        }
        /// <summary>
        /// Used as the headshot file name. When null or empty, the anonymous image is shown
        /// whatever the position.
        /// </summary>
        public string SportsDataForeignKey { get; set; }
        public string InjuryStatus { get; set; }
        public string InjuryDescription { get; set; }
        public int RosterStatus { get; set; }
        /// <summary>
        /// Locked means the player has already played so they cannot be dropped or added
        /// </summary>
        public bool Locked { get; set; }
        public decimal ProjectedFantasyPoints { get; set; }
        public bool PlayerOnTeamRoster { get; set; }
        public bool NFLTeamPlayerOnTeamRoster { get; set; }
        public string NextOpponent { get; set; }
        public string NextMatch { get; set; }

        public bool ShowLockedImage
        {
            get { return this.Locked; }
        }

        /// <summary>
        /// The add button shows only when the player is unlocked, not on the team roster, and
        /// NFLTeamPlayerOnTeamRoster is false. Any one of these being true hides it.
        /// </summary>
        public bool ShowAddButton
        {
            get { return !this.Locked && !this.PlayerOnTeamRoster && !this.NFLTeamPlayerOnTeamRoster; }
        }
    }
}

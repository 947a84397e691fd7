/*
 * Describes the current draft pick by its overall, round and in-round numbers, with the team on
 * the clock and the team picking next, and resolves both teams' logos to image paths.
 */
using System;
namespace CALMEDOR.Communications
{
	public class PlayerOneOnTheClockVM
	{
        public int OverallPick { get; set; }
        public int DraftRound { get; set; }
        public int DraftRoundPick { get; set; }
        public int OnClockTeamID { get; set; }
        public string OnClockTeamName { get; set; }
        public string OnClockTeamLogo { get; set; }
        public string OnClockTeamSlogan { get; set; }
        public int OnClockThemeAvatarID { get; set; }

        public int NextTeamID { get; set; }
        public string NextTeamName { get; set; }
        public string NextTeamLogo { get; set; }

        public string OnClockTeamLogoImageUrl
        {
            get
            {
                // A null or empty logo yields the placeholder name alone; otherwise the result is
                // the logo folder plus the trimmed file name.
                string ImageUrl = SiteSettings.TeamLogosFolder;
                if (String.IsNullOrEmpty(this.OnClockTeamLogo))
                    ImageUrl = "anonymous_player.png";
                else
                    ImageUrl += this.OnClockTeamLogo.Trim();
                return ImageUrl;
            }
        }

        public string NextTeamLogoImageUrl
        {
            get
            {
                // Same rule as the on-the-clock logo, applied to the next team.
                string ImageUrl = SiteSettings.TeamLogosFolder;
                if (String.IsNullOrEmpty(this.NextTeamLogo))
                    ImageUrl = "anonymous_player.png";
                else
                    ImageUrl += this.NextTeamLogo.Trim();
                return ImageUrl;
            }
        }

        public int NumOfPicksTilUsersTeamOnClock { get; set; }
    }
}

/*
 * Holds a draft order as a list of pick spots, each pairing a team with its owner and resolving
 * the team's logo to an image path for display.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class PlayerOneDraftOrderVM
    {
        public List<PlayerOneDraftSpot> DraftSpots { get; set; }

        /// <summary>
        /// The list starts empty, so callers can add spots without a null check.
        /// </summary>
        public PlayerOneDraftOrderVM()
        {
            DraftSpots = new List<PlayerOneDraftSpot>();
        }
    }

    public class PlayerOneDraftSpot
    {
        public int Pick { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public string TeamLogo { get; set; }
        public int SiteUserID { get; set; }
        public string OwnerName { get; set; }
        public string OwnerEmail { get; set; }

        public string TeamLogoImageUrl
        {
            get
            {
                // A null or empty logo gives the bare placeholder name with no folder prefix;
                // otherwise the folder is joined to the trimmed name, so " a.png " becomes the
                // folder plus "a.png".
                string ImageUrl = SiteSettings.TeamLogosFolder;
                if (String.IsNullOrEmpty(this.TeamLogo))
                    ImageUrl = "anonymous_player.png";
                else
                    ImageUrl += this.TeamLogo.Trim();
                return ImageUrl;
            }
        }
    }
}

/*
 * Describes a league member as chat shows them: identity, team and logo, and whether they are the
 * requesting user or team. It also has an observable AddToChannel flag that views can bind to.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Services;


namespace CALMEDOR.Communications
{
    public partial class ChatLeagueMember: ObservableObject
    {
        public int SiteUserID { get; set; }
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public int TeamID { get; set; }

        public string TeamName { get; set; }

        public string TeamLogo { get; set; } 

        public bool RequestingUser { get; set; }

        public bool RequestingTeam { get; set; }

        public bool NotRequestingUser 
        { 
            get
            {
                return !RequestingUser;
            }
        }

        /// <summary>
        /// A missing or empty logo yields a bare fallback image name with no folder prefix.
        /// Otherwise the trimmed logo name is appended to the folder, so a stored " x.png " becomes
        /// the folder followed by "x.png".
        /// </summary>
        public string AuthorLeagueTeamLogoUrl
        {
            get
            {
                string authorLeagueTeamLogoUrl = SiteSettings.TeamLogosFolder;
                if(string.IsNullOrEmpty(TeamLogo))
                {
                    authorLeagueTeamLogoUrl = "anonymous_player.png";
                }
                else
                {
                    authorLeagueTeamLogoUrl = authorLeagueTeamLogoUrl + TeamLogo.Trim();
                }
                return authorLeagueTeamLogoUrl;
            }
        }

        /// <summary>
        /// Generates an observable AddToChannel property that raises change notifications.
        /// </summary>
        [ObservableProperty]
        private bool addToChannel;
    }
}

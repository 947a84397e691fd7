/*
 * Pairs a team code with a team name and maps the code to a logo image file name.
 */
using System;

namespace CALMEDOR.Shared.Models
{
    public class NFLTeam
    {
        public string NFLTeamCode { get; set; }
        public string TeamName { get; set; }

        public string TeamLogoImageUrl
        {
            get
            {
                // The "all" code maps to a shared image; any other code is trimmed and lowercased,
                // so " ABC " gives "abc.png", and a null code throws on Trim.
                if (this.NFLTeamCode == "all")
                    return ("nfl.png");
                else
                    return (this.NFLTeamCode.Trim().ToLower() + ".png");
            }

        }
        public NFLTeam()
        {
        }

        public NFLTeam(string nflTeamCode, string teamName)
        {
            this.NFLTeamCode = nflTeamCode;
            this.TeamName = teamName;
        }
    }
}

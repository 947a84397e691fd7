/*
 * Maps an NFL team code to a display name and a logo file name.
 */
namespace CALMEDOR.Communications
{
    public class NFLTeam
    {

        public string NFLTeamCode { get; set; }

        public string TeamName { get; set; }

        public string TeamLogoImageUrl
        {
            get
            {
                // The match is exact and case-sensitive, so "ALL" falls through and becomes
                // "all.png". Otherwise " KC " becomes "kc.png".
                if (NFLTeamCode == "all")
                {
                    return "nfl.png";
                }
                else
                {
                    return NFLTeamCode.Trim().ToLower() + ".png";
                }
            }
        }

        public NFLTeam()
        {

        }

        public NFLTeam(string nflTeamCode, string teamName)
        {
            NFLTeamCode = nflTeamCode;

            TeamName = teamName;
        }
    }
}

/*
 * Holds the summary of one head-to-head matchup for a mobile scoreboard list. For each side it
 * carries the team's identity, logo, win-loss record, owner, projected and actual points and a
 * reigning-champion flag, plus the matchup's rank and two flags for lines drawn above a team. The
 * logo URLs and record strings are computed on every read from the stored fields, so they always
 * reflect the current values of those fields.
 */
namespace CALMEDOR.Communications
{
    public class MatchupScoreSummaryForMobile
    {
        public int HomeTeamID { get; set; }
        public string HomeTeamLogo { get; set; }

        /// <summary>
        /// If team logo is stored in DB (as HomeTeamLogo.png) it is will be a filename stored in the logos folder.
        /// If team logo isn't present, we return anonymous_player.png stored in the images folder
        /// </summary>
        public string HomeTeamLogoImageUrl
        {
            // Appends the trimmed file name to SiteSettings.TeamLogosFolder, e.g. a folder of
            // "logos/" and "  t12.png " give "logos/t12.png". A null or empty logo returns the
            // bare name anonymous_player.png with no folder prefix.
            get
            {
                var tournamentLogoLocation = SiteSettings.TeamLogosFolder;

                if (String.IsNullOrEmpty(HomeTeamLogo))
                {
                    tournamentLogoLocation = "anonymous_player.png";
                }
                else
                {
                    tournamentLogoLocation += HomeTeamLogo.Trim();
                }

                return tournamentLogoLocation;
            }
        }
        public string HomeTeamName { get; set; }
        public int HomeTeamWins { get; set; }
        public int HomeTeamLosses { get; set; }
        /// <summary>
        /// Formats the record as "(W-L)", e.g. 7 wins and 3 losses give "(7-3)".
        /// </summary>
        public string HomeTeamRecord { get { return "(" + HomeTeamWins.ToString() + "-" + HomeTeamLosses.ToString() + ")"; } }
        public string HomeTeamOwnerDisplayName { get; set; }
        public decimal HomeTeamProjectedFantasyPoints { get; set; }
        public decimal HomeTeamFantasyPoints { get; set; }
        public int HomeTeamPMR { get; set; }

        public int AwayTeamID { get; set; }
        public string AwayTeamLogo { get; set; }

        public string AwayTeamLogoImageUrl
        {
            get
            {
                // Follows the same rule as the home logo. A whitespace-only AwayTeamLogo is not
                // empty, so it trims to nothing and the result is the folder path alone.
                var tournamentLogoLocation = SiteSettings.TeamLogosFolder;

                if (String.IsNullOrEmpty(AwayTeamLogo))
                {
                    tournamentLogoLocation = "anonymous_player.png";
                }
                else
                {
                    tournamentLogoLocation += AwayTeamLogo.Trim();
                }

                return tournamentLogoLocation;
            }
        }

        public string AwayTeamName { get; set; }
        public int AwayTeamWins { get; set; }
        public int AwayTeamLosses { get; set; }
        public string AwayTeamRecord { get { return "(" + AwayTeamWins.ToString() + "-" + AwayTeamLosses.ToString() + ")"; } }
        public string AwayTeamOwnerDisplayName { get; set; }
        public decimal AwayTeamProjectedFantasyPoints { get; set; }
        public decimal AwayTeamFantasyPoints { get; set; }
        public int AwayTeamPMR { get; set; }


        public bool HomeTeamIsEmpireReigningChamp { get; set; }
        public bool AwayTeamIsEmpireReigningChamp { get; set; }

        /// <summary>
        /// Amongst the matchups for a given page, the rank is its position on the listview
        /// </summary>
        public int Rank { get; set; }

        public bool ShowLifeLineAboveTeam { get; set; }
        public bool ShowChopLineAboveTeam { get; set; }
    }
}

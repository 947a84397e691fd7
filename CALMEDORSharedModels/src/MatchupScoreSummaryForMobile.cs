/*
 * Per-matchup summary for a mobile scoreboard list, holding home and away team identity, record,
 * owner name, projected and actual points, and reigning-champion flags. Each side derives a logo
 * URL and a bracketed win-loss record from its stored fields. The logo URLs are built from the
 * team logos folder on SiteSettings.
 */
using System;
using Xamarin.Forms;
using System.Runtime.CompilerServices;

using CALMEDOR.Shared.Models;

namespace CALMEDOR.Shared.Models
{
    public class MatchupScoreSummaryForMobile 
    {
        public int HomeTeamID { get; set; }
        public string HomeTeamLogo { get; set; } = null!;
        public string HomeTeamLogoImageUrl
        {
            get
            {
                String homeTeamLogoImageURL = SiteSettings.TeamLogosFolder;

                // A null or empty logo gives the bare "anonymous.png"; otherwise the trimmed file
                // name is appended to the team logos folder.
                if (string.IsNullOrEmpty(this.HomeTeamLogo))
                {
                    homeTeamLogoImageURL = "anonymous.png";
                }
                else { homeTeamLogoImageURL = homeTeamLogoImageURL + this.HomeTeamLogo!.Trim(); }
                return homeTeamLogoImageURL;
            }
        }
        public string HomeTeamName { get; set; } = null!;
        public int HomeTeamWins { get; set; }
        public int HomeTeamLosses { get; set; }
        public string HomeTeamRecord
        {
            get
            {
                // Wins then losses in brackets, so 5 wins and 3 losses show as "(5-3)".
                return "(" + this.HomeTeamWins.ToString() + "-" + this.HomeTeamLosses.ToString() + ")";
            }
        }
        public string HomeTeamOwnerDisplayName { get; set; } = null!;
        public decimal HomeTeamProjectedFantasyPoints { get; set; }
        public decimal HomeTeamFantasyPoints { get; set; }
        public int HomeTeamPMR { get; set; }

        public int AwayTeamID { get; set; }
        public string AwayTeamLogo { get; set; } = null!; public string AwayTeamLogoImageUrl
        {
            get
            {
                String awayTeamLogoImageURL = SiteSettings.TeamLogosFolder;

                // Same fallback as the home logo: a null or empty away logo yields "anonymous.png"
                // with no folder prefix.
                if (string.IsNullOrEmpty(this.AwayTeamLogo))
                {
                    awayTeamLogoImageURL = "anonymous.png";
                }
                else { awayTeamLogoImageURL = awayTeamLogoImageURL + this.AwayTeamLogo!.Trim(); }
                return awayTeamLogoImageURL;
            }
        }
        public string AwayTeamName { get; set; } = null!;
        public int AwayTeamWins { get; set; }
        public int AwayTeamLosses { get; set; }
        public string AwayTeamRecord
        {
            get
            {
                // Formats the away side the same way, so 2 wins and 6 losses give "(2-6)".
                return "(" + this.AwayTeamWins.ToString() + "-" + this.AwayTeamLosses.ToString() + ")";
            }
        }
        public string AwayTeamOwnerDisplayName { get; set; } = null!;
        public decimal AwayTeamProjectedFantasyPoints { get; set; }
        public decimal AwayTeamFantasyPoints { get; set; }
        public int AwayTeamPMR { get; set; }
        public bool HomeTeamIsEmpireReigningChamp { get; set; }
        public bool AwayTeamIsEmpireReigningChamp { get; set; }
    }
}

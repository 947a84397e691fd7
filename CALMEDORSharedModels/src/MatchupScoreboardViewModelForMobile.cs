/*
 * Detailed view of one week's matchup: each team's logo, name and points, plus lists of starting
 * and bench slots. Each ScoreboardStartingSlotViewModel in those lists pairs a Team1Player with a
 * Team2Player. Both slot lists are left unset by construction, so whoever fills this model must
 * assign them.
 */
using System;
using System.Collections.Generic;

using System.Runtime.CompilerServices;

namespace CALMEDOR.Shared.Models
{
    public  class MatchupScoreboardViewModelForMobile 
    {
        public int WeekNum { get; set; }
        public int HomeTeamID { get; set; }
        public string HomeTeamLogo { get; set; } = null!;
        public string HomeTeamLogoImageUrl
        {
            get
            {
                String homeTeamLogoImageURL = SiteSettings.TeamLogosFolder;

                // An empty or null logo yields "anonymous.png" alone; otherwise the trimmed logo
                // name is appended to the team logos folder.
                if (string.IsNullOrEmpty(HomeTeamLogo))
                {
                    homeTeamLogoImageURL = "anonymous.png";
                }
                else { homeTeamLogoImageURL = homeTeamLogoImageURL + this.HomeTeamLogo!.Trim(); }
                return homeTeamLogoImageURL;
            }
        }
        public string HomeTeamName { get; set; } = null!;

        public decimal HomeTeamProjectedFantasyPoints { get; set; }
        public decimal HomeTeamFantasyPoints { get; set; }
        public int AwayTeamID { get; set; }
        public string AwayTeamLogo { get; set; } = null!;
        public string AwayTeamLogoImageUrl
        {
            get
            {
                String awayTeamLogoImageURL = SiteSettings.TeamLogosFolder;

                // Same rule for the away team's logo.
                if (string.IsNullOrEmpty(this.AwayTeamLogo))
                {
                    awayTeamLogoImageURL = "anonymous.png";
                }
                else { awayTeamLogoImageURL = awayTeamLogoImageURL + this.AwayTeamLogo!.Trim(); }
                return awayTeamLogoImageURL;
            }
        }
        public string AwayTeamName { get; set; } = null!;
        public decimal AwayTeamProjectedFantasyPoints { get; set; }
        public decimal AwayTeamFantasyPoints { get; set; }
        public List<ScoreboardStartingSlotViewModel> StartingSlots { get; set; } = null!;
        public List<ScoreboardStartingSlotViewModel> BenchSlots { get; set; } = null!;
        public bool HomeTeamIsEmpireReigningChamp { get; set; }
        public bool AwayTeamIsEmpireReigningChamp { get; set; }

    }
}

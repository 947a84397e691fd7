namespace CALMEDOR.Communications
{
    /// <summary>
    /// Full matchup detail for one week, with the home and away teams' starting and bench slots.
    /// </summary>
    public class MatchupScoreboardViewModelForMobile
    {
        public int WeekNum { get; set; }

        public int HomeTeamID { get; set; }

        public string HomeTeamLogo { get; set; }

        /// <summary>
        /// If team logo is stored in DB (as HomeTeamLogo.png) it is will be a filename stored in the logos folder.
        /// If team logo isn't present, we return anonymous_player.png stored in the images folder
        /// </summary>
        public string HomeTeamLogoImageUrl
        {
            get
            {
                var tournamentLogoLocation = SiteSettings.TeamLogosFolder;

                // With no stored logo this returns the fallback file name instead of a path inside
                // the team logos folder.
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

        /// <summary>
        /// In fromt of or behind based on the leagues scoring system
        /// </summary>
        public decimal HomeTeamProjectedFantasyPoints { get; set; }

        public decimal HomeTeamFantasyPoints { get; set; }

        public int AwayTeamID { get; set; }

        public string AwayTeamLogo { get; set; }

        /// <summary>
        /// If team logo is stored in DB (as AwayTeamLogo.png) it is will be a filename stored in the logos folder.
        /// If team logo isn't present, we return anonymous_player.png stored in the images folder
        /// </summary>
        public string AwayTeamLogoImageUrl
        {
            get
            {
                var tournamentLogoLocation = SiteSettings.TeamLogosFolder;

                // Follows the same fallback and concatenation rule as HomeTeamLogoImageUrl.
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

        /// <summary>
        /// In fromt of or behind based on the leagues scoring system
        /// </summary>
        public decimal AwayTeamProjectedFantasyPoints { get; set; }

        public decimal AwayTeamFantasyPoints { get; set; }

        /// <summary>
        /// Each slot holds both teams' player for that position, so StartingSlots and BenchSlots
        /// are shared by the two teams.
        /// </summary>
        public List<ScoreboardStartingSlotViewModel> StartingSlots { get; set; }

        public List<ScoreboardStartingSlotViewModel> BenchSlots { get; set; }

        public bool HomeTeamIsEmpireReigningChamp { get; set; }

        public bool AwayTeamIsEmpireReigningChamp { get; set; }
    }
}

/*
 * Models a player card: identity, team, rankings, fantasy point totals, news and weekly stats for
 * the current and previous seasons. The computed properties turn the stored codes into display
 * values by reading colour resources from the running application, formatting the ownership
 * percentage and building image file names. The constructor creates the three lists. Other
 * reference properties stay null until the caller sets them.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class PlayerCardViewModelForMobile
    {
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PlayerFullName
        {
            get
            {
                return FirstName + " " + LastName;
            }
        }

        public string Position { get; set; }
        public string NFLTeam { get; set; }
        /// <summary>
        /// The resource key is the trimmed team code plus "-Primary". NFLTeam must not be null,
        /// because Trim is called on it first.
        /// </summary>
        public Color NFLTeamPrimaryColor
        {
            get
            {
                string nflTeam = NFLTeam.Trim() + "-Primary";
                return (Color)Application.Current.Resources[nflTeam];
            }
        }
        /// <summary>
        /// Same lookup as the primary colour, with the "-Secondary" suffix.
        /// </summary>
        public Color NFLTeamSecondaryColor
        {
            get
            {
                string nflTeam = NFLTeam.Trim() + "-Secondary";
                return (Color)Application.Current.Resources[nflTeam];
            }
        }
        public string SportsDataForeignKey { get; set; }
        public string OwnedByFantasyTeamName { get; set; }
        public int ByeWeek { get; set; }
        public int SiteRanking { get; set; }
        public int PositionRanking { get; set; }
        public decimal YtdAvgFP { get; set; }
        public decimal YtdTotalFP { get; set; }
        public decimal OwnedPercentage { get; set; }
        public List<PlayerNewsItemForMobile> News { get; set; }
        public List<PlayerStatsForMobile> CurrentSeasonWeeklyStats { get; set; }
        public List<PlayerStatsForMobile> PreviousSeasonWeeklyStats { get; set; }

        /// <summary>
        /// OwnedPercentage is held on a 0 to 100 scale, while "P1" multiplies by 100. Dividing
        /// first turns 45.5 into 0.455, which formats as "45.5%" under en-US; the spacing and
        /// symbol depend on the culture.
        /// </summary>
        public string OwnedPercentageFormatted
        {
            get
            {
                return (OwnedPercentage / 100).ToString("P1");
            }
        }

        public string HeadshotFileNameAndExtension { get; set; }

        /// <summary>
        /// There are three cases. For "DF", the trimmed team code plus ".png" goes under the
        /// headshots folder. With no data key, the result is the bare "anonymous_player.png"
        /// without the folder prefix. Otherwise the trimmed key plus ".jpg" goes under the folder.
        /// </summary>
        public string HeadshotImageUrl
        {
            get
            {
                string url = SiteSettings.PlayerHeadshotsFolder;

                // DEF is the only position with no headshot
                if (Position == "DF")
                {
                    url = url + NFLTeam.Trim() + @".png";
                }
                else if (string.IsNullOrEmpty(SportsDataForeignKey))
                {
                    url = "anonymous_player.png";
                }
                else
                {
                    url = url + SportsDataForeignKey.Trim() + @".jpg";
                }

                return url;
            }
        }

        /// <summary>
        /// Lower-cases and trims the team code, so " KC " gives "kc.png". The "FA" check trims but
        /// is case-sensitive, so "fa" gives "fa.png".
        /// </summary>
        public string NFLTeamLogoImageUrl
        {
            get
            {
                //nfl.png = FA
                if (string.IsNullOrEmpty(NFLTeam) || NFLTeam.Trim() == "FA")
                {
                    return "nfl.png";
                }

                return NFLTeam.ToLower().Trim() + ".png";
            }
        }

        /// <summary>
        /// Creating the lists here lets callers add news and stats without null checks.
        /// </summary>
        public PlayerCardViewModelForMobile()
        {
            News = new List<PlayerNewsItemForMobile>();
            CurrentSeasonWeeklyStats = new List<PlayerStatsForMobile>();
            PreviousSeasonWeeklyStats = new List<PlayerStatsForMobile>();
        }
    }
    /// <summary>
    /// Names the league, player and team for a watchlist check.
    /// </summary>
    public class CheckWatchlistForMobile
    {
        public int LeagueID { get; set; }
        public string PlayerID { get; set; }
        public int TeamID { get; set; }
    }

    /// <summary>
    /// Holds one news item. SortByTime gives the order, and ReleaseDateLabel is the text shown.
    /// </summary>
    public class PlayerNewsItemForMobile
    {
        public int ReportID { get; set; }
        public string Report { get; set; }
        public string Insight { get; set; }
        public DateTime SortByTime { get; set; }
        public string ReleaseDateLabel { get; set; }
    }

    /// <summary>
    /// Holds one week's stat line. Counts are whole numbers, while actual and projected fantasy
    /// points are decimals.
    /// </summary>
    public class PlayerStatsForMobile
    {
        public int Week { get; set; }
        public string GameOpponent { get; set; }
        public int PassYds { get; set; }
        public int PassTD { get; set; }
        public int PassesIntercepted { get; set; }
        public int RushYds { get; set; }
        public int RushTD { get; set; }
        public int RecpYds { get; set; }
        public int RecpTD { get; set; }
        public int RecpNo { get; set; }
        public int RecpTargets { get; set; }
        public int PAT { get; set; }
        public int FGUnder40 { get; set; }
        public int FG40to49 { get; set; }
        public int FG50Plus { get; set; }
        public int FGMade { get; set; }
        public int FGMissed { get; set; }
        public int Sacks { get; set; }
        public int Interceptions { get; set; }
        public int FumblesRecovered { get; set; }
        public int DSTInterceptionTDs { get; set; }
        public int DSTFumbleRecoveryTDs { get; set; }
        public int DSTBlockedPuntTDs { get; set; }
        public int DSTBlockedFGTDs { get; set; }
        public int DSTKickoffReturnTDs { get; set; }
        public int DSTPuntReturnTDs { get; set; }
        public int DSTTDs { get; set; }
        public int PointsAgainst { get; set; }
        public decimal FantasyPoints { get; set; }
        public decimal ProjectedFantasyPoints { get; set; }
    }
}

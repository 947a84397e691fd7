/*
 * Carries the data behind the mobile player card: identity, team, rankings, fantasy point figures,
 * ownership, news and weekly stats for two seasons. PlayerCardViewModelForMobile computes its
 * display values on each read. It reads team colors from application resources by key and builds
 * headshot and logo file names from the team and the data key. Its constructor creates the three
 * lists empty, so a card can be bound before they are filled. The news, stats and watchlist
 * classes are plain data holders.
 */
using CALMEDOR.Shared;
using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class PlayerCardViewModelForMobile
    {

        public string PlayerID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// Always joins first and last name with a space; unlike the draft-room models, a "DF"
        /// entry gets no special case here.
        /// </summary>
        public string PlayerFullName
        {
            get
            {
                return FirstName + " " + LastName;
            }
        }

        public string Position { get; set; }

        public string NFLTeam { get; set; }

        public Xamarin.Forms.Color NFLTeamPrimaryColor
        {
            get
            {
                // The resource key is the trimmed team plus "-Primary", so "DAL " looks up
                // "DAL-Primary". NFLTeam must be non-null, and the key must hold a Color for the
                // cast to succeed.
                string resourceColorName = this.NFLTeam.Trim() + "-Primary";
                Xamarin.Forms.Color teamColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources[resourceColorName];
                return teamColor;
            }

        }

        public Xamarin.Forms.Color NFLTeamSecondaryColor
        {
            get
            {
                // Same lookup as the primary color, with the "-Secondary" suffix.
                string resourceColorName = this.NFLTeam.Trim() + "-Secondary";
                Xamarin.Forms.Color teamColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources[resourceColorName];
                return teamColor;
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

        public string OwnedPercentageFormatted
        {
            get
            {
                // OwnedPercentage is held on a 0 to 100 scale, while the "P1" format multiplies by
                // 100, so the value is divided first. For example, 12.34 becomes 0.1234 and
                // displays as 12.3 with the current culture's percent sign, rounded to one
                // decimal.
                return (this.OwnedPercentage /100).ToString("P1");
            }
        }
        public List<PlayerNewsItemForMobile> News { get; set; }

        public List<PlayerStatsForMobile> CurrentSeasonWeeklyStats { get; set; }

        public List<PlayerStatsForMobile> PreviousSeasonWeeklyStats { get; set; }

        public string HeadshotFileNameAndExtension { get; set; }
        public string HeadshotImageUrl
        {
            get
            {
                // Same three rules as the draft-room headshot: a defense uses its team .png, a
                // player without a data key gets the bare "anonymous.png", and any other player
                // uses the trimmed key as a .jpg.
                string headShotImageUrl = SiteSettings.PlayerHeadshotsFolder;
                if (this.Position == "DF")
                {
                    headShotImageUrl = headShotImageUrl + this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    if (String.IsNullOrEmpty(SportsDataForeignKey))
                    {
                        headShotImageUrl = "anonymous.png";
                    }
                    else
                    {
                        headShotImageUrl = headShotImageUrl + SportsDataForeignKey.Trim() + ".jpg";
                    }

                }

                return headShotImageUrl;
            }
        }

        public string NFLTeamLogoImageUrl
        {
            get
            {
                // Null, empty, or "FA" after trimming all map to the generic "nfl.png". Other
                // teams are lowercased and trimmed, so " DAL" gives "dal.png". The null check
                // comes first so Trim never runs on a missing team.
                if (String.IsNullOrEmpty(this.NFLTeam) || this.NFLTeam.Trim() == "FA")
                {
                    return "nfl.png";//generic 
                }

                return this.NFLTeam.ToLower().Trim() + ".png";
            }
        }

        public PlayerCardViewModelForMobile()
        {
            News = new List<PlayerNewsItemForMobile>();
            CurrentSeasonWeeklyStats = new List<PlayerStatsForMobile>();
            PreviousSeasonWeeklyStats = new List<PlayerStatsForMobile>();
        }
    }

    public class CheckWatchlistForMobile
    {

        public int LeagueID { get; set; }

        public string PlayerID { get; set; }

        public int TeamID { get; set; }
    }

    public class PlayerNewsItemForMobile
    {
        public int ReportID { get; set; }

        public string Report { get; set; }

        public string Insight { get; set; }

        public DateTime SortByTime { get; set; }

        public string ReleaseDateLabel { get; set; }
    }


    /// <summary>
    /// One week of stats for a player of any position, with offense, kicker and defense fields side
    /// by side in a single class. FantasyPoints and ProjectedFantasyPoints are decimals, so they
    /// can hold fractional scores.
    /// </summary>
    public class PlayerStatsForMobile
    {
        public int Week { get; set; }

        public string GameOpponent { get; set; }

        /// <summary>
        /// OFFENSE ONLY STATS - since defense and offense combined into Player class
        /// </summary>
        public int PassYds { get; set; }

        public int PassTD { get; set; }

        public int PassesIntercepted { get; set; }

        public int RushYds { get; set; }

        public int RushTD { get; set; }

        public int RecpYds { get; set; }

        public int RecpTD { get; set; }

        public int RecpNo { get; set; }

        public int RecpTargets { get; set; }

        /// <summary>
        /// KICKERS
        /// </summary>
        public int PAT { get; set; }

        public int FGUnder40 { get; set; }

        public int FG40to49 { get; set; }

        public int FG50Plus { get; set; }

        public int FGMade { get; set; }

        public int FGMissed { get; set; }

        /// <summary>
        /// DEFENSE ONLY STATS -- since defense and offense combined into Player class
        /// </summary>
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

        /// <summary>
        /// summary stats for both OFFENSE and DEFENSE
        /// </summary>
        public decimal FantasyPoints { get; set; }

        public decimal ProjectedFantasyPoints { get; set; }


    }
}

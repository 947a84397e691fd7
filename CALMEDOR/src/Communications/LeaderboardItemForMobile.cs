/*
 * One leaderboard row: rank, league and team identity, current-week, last-completed-week season
 * and total points, player minutes remaining, and an experienced-user flag. Every value is set
 * from outside.
 */
namespace CALMEDOR.Communications
{
    public class LeaderboardItemForMobile
    {
        public int Rank { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string LeagueName { get; set; }
        public string TeamName { get; set; }
        public decimal CurrentWeekPoints { get; set; }
        public decimal LastCompletedWeekSeasonPoints { get; set; }
        public decimal TotalPoints { get; set; }
        public int PlayerMinutesRemaining { get; set; }
        public bool ExperiencedUser { get; set; }
    }
}

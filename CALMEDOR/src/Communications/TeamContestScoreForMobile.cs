/*
 * Holds one team's row on a contest leaderboard: rank, contest score, week points, players active,
 * players yet to play and minutes remaining.
 */
namespace CALMEDOR.Communications
{
    public class TeamContestScoreForMobile
    {
        public int LeagueID { get; set; }

        public string DbID { get; set; }

        public int TeamID { get; set; }

        public string TeamName { get; set; }

        public int Rank { get; set; }

        public decimal ContestScore { get; set; }

        public decimal WeekPoints { get; set; }

        public int TeamActivePlayers { get; set; }

        public int TeamYetToPlay { get; set; }

        public int TeamMinutesRemaining { get; set; }
    }
}

/*
 * One team's row in ChopLeagueStandingsVM.ChoppedTeams. It records the league week and NFL week
 * alongside that week's points, season points, average, FAAB funds, near misses and wins.
 */
namespace CALMEDOR.Communications
{
    public class ChoppedTeamStandingsRecord
    {
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int LeagueWeek { get; set; }
        public int NFLWeek { get; set; }
        public decimal PointsScoreForWeek { get; set; }
        public decimal PointsScoreForSeason { get; set; }
        public decimal AveragePointsPerWeek { get; set; }
        public int FAABFundsAvailable { get; set; }
        public int NumberOfNearMisses { get; set; }
        public int Wins { get; set; }
    }
}

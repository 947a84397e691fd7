/*
 * Data-only row for one team listed in ChopLeagueStandingsVM.AliveTeams: league and team IDs,
 * name, total and average points, FAAB funds, near misses and wins.
 */
namespace CALMEDOR.Communications
{
    public class AliveTeamStandingsRecord
    {
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public decimal TotalPoints { get; set; }
        public decimal AveragePointsPerWeek { get; set; }
        public int FAABFundsAvailable { get; set; }
        public int NumberOfNearMisses { get; set; }
        public int Wins { get; set; }
    }
}

/*
 * One team's standings row within a division: win-loss-tie record, total and victory points,
 * playoff seeding and status flags.
 */
namespace CALMEDOR.Communications
{
    public class StandingsForMobile
    {
        public int DivisionID { get; set; }
        public string DivisionName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int Wins { get; set; }
        public int Losses { get; set; }
        public int Ties { get; set; }
        public decimal TotalPoints { get; set; }
        public int VictoryPoints { get; set; }
        public int PlayoffsSeeding { get; set; }
        public bool CurrentPlayoffsTeam { get; set; }
        public bool ExperiencedUser { get; set; }
        public string PlayoffsSeedingLabel
        {
            get
            {
                // Only current playoff teams get a label; for example, seeding 3 gives "#3". Other
                // teams get an empty string whatever PlayoffsSeeding holds.
                if (!this.CurrentPlayoffsTeam)
                    return string.Empty;
                else
                    return "#" + this.PlayoffsSeeding.ToString();
            }
        }
        public bool EmpireReigningChamp { get; set; }
    }
}

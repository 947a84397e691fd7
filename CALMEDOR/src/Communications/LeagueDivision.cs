/*
 * A league division with its ID, name and standings rows. The only constructor requires the ID and
 * name and starts StandingsRecords empty, so records are appended after creation.
 */
namespace CALMEDOR.Communications
{
    public class LeagueDivision
    {
        public int DivisionID { get; set; }
        public string DivisionName { get; set; }
        public List<StandingsForMobile> StandingsRecords { get; set; }

        public LeagueDivision(int divisionID, string divisionName)
        {
            this.DivisionID = divisionID;
            this.DivisionName = divisionName;
            this.StandingsRecords = new List<StandingsForMobile>();
        }
    }
}

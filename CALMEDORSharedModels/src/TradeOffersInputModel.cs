/*
 * Selects trade offers for a league and team. SessionID, LTUID and OtherTeamID are set only
 * through properties, and the parameterless constructor leaves every field at its default.
 */
namespace CALMEDOR.Shared.Models
{
    public class TradeOffersInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int OtherTeamID { get; set; }

        public TradeOffersInputModel()
        {

        }
        public TradeOffersInputModel(int leagueID, int teamID)
        {
            LeagueID = leagueID;
            TeamID = teamID;
        }
    }
}

/*
 * Request payload for trade offers. The two-argument constructor sets only the league and team,
 * leaving the session, LTUID and OtherTeamID null or zero.
 */
namespace CALMEDOR.Communications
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

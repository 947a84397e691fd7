/*
 * Records one main event league entry for a team, with whether its purchase is complete and when
 * the draft starts.
 */
namespace CALMEDOR.Communications
{
    public class MyTeamsMainEventPurchase
    {
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public string TeamName { get; set; }
        public bool PurchaseComplete { get; set; }
        public DateTime DraftStartDateTime { get; set; }
    }
}

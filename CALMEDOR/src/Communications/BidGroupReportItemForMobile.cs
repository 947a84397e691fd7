/*
 * Holds one processed bid's date, won and dropped players, winning team and amount as flat values.
 */
namespace CALMEDOR.Communications;

public class BidGroupReportItemForMobile
{
    public string BidDate { get; set; }
    public string PlayerWon { get; set; }
    public string PlayerDropped { get; set; }
    public string WinningTeam { get; set; }
    public int WinningBidAmount { get; set; }
}

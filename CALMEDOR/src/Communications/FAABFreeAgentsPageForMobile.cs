namespace CALMEDOR.Communications;

/// <summary>
/// ResultSetRecordCount counts all results, while Players holds one page.
/// </summary>
public class FAABFreeAgentsPageForMobile
{
    // page of players
    public List<FAABFreeAgent> Players { get; set; }

    // for pagination of results
    public int ResultSetRecordCount { get; set; }
    public int PageNumber { get; set; }
}

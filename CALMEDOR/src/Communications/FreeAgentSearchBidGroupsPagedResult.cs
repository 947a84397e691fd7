namespace CALMEDOR.Communications;

/// <summary>
/// ResultSetRecordCount is the total across all pages, while Players holds only this page.
/// </summary>
public class FreeAgentSearchBidGroupsPagedResult
{
    // page of players
    public List<FAABFreeAgent> Players { get; set; }

    // for pagination of results
    public int ResultSetRecordCount { get; set; }
    public int PageNumber { get; set; }
}

/*
 * Groups FAAB results by processing date, each date holding its report items; both constructors
 * create empty lists so callers can add without null checks.
 */
namespace CALMEDOR.Communications;

public class FAABResultsVM
{
    public List<FAABResultsDate> FAABProcesingDates { get; set; }

    public FAABResultsVM()
    {
        FAABProcesingDates = new List<FAABResultsDate>();
    }
}

public class FAABResultsDate
{
    public DateTime FAABProcessingDate { get; set; }
    public string FAABProcessingDateFormatted
    {
        // Abbreviated day name, then month/day/four-digit year, with day names from the current
        // culture.
        get { return FAABProcessingDate.ToString("ddd, MM/dd/yyyy"); }
    }
    public List<BidGroupReportItem> ReportItems { get; set; }

    public FAABResultsDate() 
    { 
        ReportItems = new List<BidGroupReportItem>(); 
    }
}

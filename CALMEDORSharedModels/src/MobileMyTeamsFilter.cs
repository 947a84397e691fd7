/*
 * Holds one user's setting for one filter on the mobile My Teams screen, keyed by user and filter
 * ID.
 */
namespace CALMEDOR.Shared.Models
{
    public class MobileMyTeamsFilter
    {
        public int SiteUserID { get; set; }
        public int MyTeamsLeagueFilterID { get; set;}
        public bool FilterValue { get; set; }
        public string FilterCode { get; set; }

        public MobileMyTeamsFilter()
        {
            
        }
    }
}

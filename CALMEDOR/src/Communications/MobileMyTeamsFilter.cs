/*
 * Holds one user's on or off setting for a My Teams league filter, identified by ID and code.
 */
using static System.Net.Mime.MediaTypeNames;

namespace CALMEDOR.Communications
{
    public class MobileMyTeamsFilter
    {
        public int SiteUserID { get; set; }
        public int MyTeamsLeagueFilterID { get; set; }
        public bool FilterValue { get; set; }

        public string FilterCode { get; set; }
    }
}

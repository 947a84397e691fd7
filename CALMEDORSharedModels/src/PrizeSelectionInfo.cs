using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    // This class will hold the information for the user prize selection
    public class PrizeSelectionInfo
    {
        public int SiteUserID { get; set; }
        public List<LeaguePrizeOptionUserAward> Awards { get; set; }

        /// <summary>
        /// Awards starts empty so a caller can add selections straight away.
        /// </summary>
        public PrizeSelectionInfo()
        {
            Awards = new List<LeaguePrizeOptionUserAward>();
        }
    }
}

/*
 * Identifies a user, and optionally one team for sale, for watch-list calls.
 */
namespace CALMEDOR.Shared.Models
{
    public class DynastyWatchListInputModel
    {
        public int SiteUserID { get; set; }
        public int DynastyTeamForSaleID { get; set; }

        /// <summary>
        /// The parameters share the property names, so "this." is needed to assign the properties
        /// instead of the parameters themselves.
        /// </summary>
        public DynastyWatchListInputModel(int SiteUserID, int DynastyTeamForSaleID)
        {
            this.SiteUserID = SiteUserID;
            this.DynastyTeamForSaleID = DynastyTeamForSaleID;
        }
        public DynastyWatchListInputModel(int SiteUserID)
        {
            this.SiteUserID = SiteUserID;
        }
    }
}

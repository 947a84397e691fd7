/*
 * Describes one popup ad campaign: image, headline, HTML body, click action and audience targeting
 * with up to four parameters, plus two values the app sets itself.
 */
namespace CALMEDOR.Communications
{
    public class TargetedMobilePopupCampaign
    {
        public int TargetedMobilePopupCampaignID { get; set; }
        public string Name { get; set; }
        public string AdImageFileName { get; set; }

        public string AdHeadline { get; set; }
        public string AdBodyHtml { get; set; }
        public int OnClickActionID { get; set; }
        public string OnClickActionParameter1 { get; set; }
        public int TargetAudienceID { get; set; }
        public string TargetAudienceParameter1 { get; set; }
        public string TargetAudienceParameter2 { get; set; }
        public string TargetAudienceParameter3 { get; set; }
        public string TargetAudienceParameter4 { get; set; }
        

        /// <summary>
        /// Joins the banner ads folder with the trimmed file name, so AdImageFileName must be
        /// non-null or reading this throws.
        /// </summary>
        public string AdImageUrl { get { return SiteSettings.BannerAdsImagesFolder + AdImageFileName.Trim(); } }

        // not pulled over from database, but set by the app
        public bool OpenPlayoffChallengeJoinPage { get; set; }
        
        // not pulled over from database, but set by the app
        public int PlayoffChallengeLeagueID { get; set; } 
    }
}

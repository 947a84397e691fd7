/*
 * Carries data for rotating banner ads and for targeted popup campaigns. Neither type stores a
 * full image URL. Each builds one when read, by putting the shared
 * SiteSettings.BannerAdsImagesFolder in front of its trimmed file name. Because of that, any later
 * change to that folder through UpdateSiteSettings shows up in URLs read after it.
 */
using System;

namespace CALMEDOR.Shared.Models
{
    public class MobileBannerAd
    {
        public int MobileBannerAdID { get; set; }
        public int CarouselID { get; set; }
        public string Description { get; set; }
        public string ImageFileName { get; set; }
        /// <summary>
        /// Built on each read, so ImageFileName must be non-null here. For example, " promo.png "
        /// becomes the current folder followed by "promo.png".
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return SiteSettings.BannerAdsImagesFolder + this.ImageFileName.Trim();
            }
        }

        public int ActionType { get; set; }
        public string ActionParameter1 { get; set; }
        public DateTime EffectiveStartDate { get; set; }
        public DateTime EffectiveEndDate { get; set; }
        public int SortOrder { get; set; }
        public bool OpenPlayoffChallengeJoinPage { get; set; }
        public int PlayoffChallengeLeagueID { get; set; }

        public MobileBannerAd()
        {

        }
    }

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
        /// Built the same way as MobileBannerAd.ImageUrl, from AdImageFileName and the same shared
        /// ads folder.
        /// </summary>
        public string AdImageUrl
        {
            get
            {
                return SiteSettings.BannerAdsImagesFolder + this.AdImageFileName.Trim();
            }
        }
        public bool OpenPlayoffChallengeJoinPage { get; set; }
        public int PlayoffChallengeLeagueID { get; set; }

        public TargetedMobilePopupCampaign()
        {

        }
    }
}

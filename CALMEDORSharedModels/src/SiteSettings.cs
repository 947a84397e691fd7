/*
 * Keeps app-wide image folder locations in static properties that start with built-in defaults. A
 * settings view model can overwrite them through UpdateSiteSettings. MobileBannerAd reads
 * BannerAdsImagesFolder whenever it builds image URLs, so an update changes every URL built after
 * it.
 */
namespace CALMEDOR.Shared.Models
{
    public class SiteSettings
    {
        public SiteSettings() 
        {
          
        }

        /// <summary>
        /// These are static, so every caller in the process shares a single value.
        /// </summary>
        public static string PlayerHeadshotsFolder { get; set; } = "https://fantasyleague.example/images/players/";
        public static string TeamLogosFolder { get; set; } = "https://fantasyleague.example/";
        public static string BannerAdsImagesFolder { get; set; } = "https://fantasyleague.example/images/ads/";
        public static string LeagueTypeCategoriesFolder { get; set; } = "https://fantasyleague.example/images/leagueTypeCategories/";
    }

    public class CALMEDORApplicationSettingsViewModel
    {
        /// <summary>
        /// the current version of the Xamarin app
        /// </summary>
        public decimal XamarinAppVersion { get; set; }
        public string BannerAdsImagesFolder { get; set; }
        public string PlayerHeadshotsFolder { get; set; }
        public string TeamLogosFolder { get; set; }
        public string LeagueTypeCategoriesFolder { get; set; }

        /// <summary>
        /// Copies each folder onto SiteSettings only when it is non-empty, so a null or empty field
        /// keeps the current value. For example, a model with only TeamLogosFolder set changes just
        /// that one. XamarinAppVersion is not copied.
        /// </summary>
        public void UpdateSiteSettings()
        {
            if (!string.IsNullOrEmpty(this.BannerAdsImagesFolder))
            {
                SiteSettings.BannerAdsImagesFolder = this.BannerAdsImagesFolder;
            }

            if (!string.IsNullOrEmpty(this.PlayerHeadshotsFolder))
            {
                SiteSettings.PlayerHeadshotsFolder = this.PlayerHeadshotsFolder;
            }

            if (!string.IsNullOrEmpty(this.TeamLogosFolder))
            {
                SiteSettings.TeamLogosFolder = this.TeamLogosFolder;
            }

            if (!string.IsNullOrEmpty(this.LeagueTypeCategoriesFolder))
            {
                SiteSettings.LeagueTypeCategoriesFolder = this.LeagueTypeCategoriesFolder;
            }
        }
    }
}

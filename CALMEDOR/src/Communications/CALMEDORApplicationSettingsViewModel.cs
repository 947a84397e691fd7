/*
 * Carries application settings and copies the non-empty ones into the static SiteSettings store.
 * Values move across only when UpdateSiteSettings runs; until then SiteSettings keeps its own
 * initial values.
 */
namespace CALMEDOR.Communications
{
    public class CALMEDORApplicationSettingsViewModel
    {
        public decimal XamarinAppVersion { get; set; }
        public string WebSiteUrl { get; set; }
        public string BannerAdsImagesFolder { get; set; }
        public string PlayerHeadshotsFolder { get; set; }
        public string TeamLogosFolder { get; set; }
        public string LeagueTypeCategoriesImagesFolder { get; set; }
        public string PlayerOneThemesFolder { get; set; }

        /// <summary>
        /// Copies each of the six string settings into SiteSettings, skipping any that is null or
        /// empty, so a partial set keeps the existing values for the rest. Example: with WebSiteUrl
        /// set and TeamLogosFolder empty, only SiteSettings.WebSiteUrl changes. Because
        /// SiteSettings is static, the new values are seen everywhere in the process at once.
        /// </summary>
        public void UpdateSiteSettings()
        {
            if (!string.IsNullOrEmpty(WebSiteUrl))
            {
                SiteSettings.WebSiteUrl = WebSiteUrl;
            }
            if (!string.IsNullOrEmpty(BannerAdsImagesFolder))
            {
                SiteSettings.BannerAdsImagesFolder = BannerAdsImagesFolder;
            }
            if (!string.IsNullOrEmpty(PlayerHeadshotsFolder))
            {
                SiteSettings.PlayerHeadshotsFolder = PlayerHeadshotsFolder;
            }
            if (!string.IsNullOrEmpty(TeamLogosFolder))
            {
                SiteSettings.TeamLogosFolder = TeamLogosFolder;
            }
            if (!string.IsNullOrEmpty(LeagueTypeCategoriesImagesFolder))
            {
                SiteSettings.LeagueTypeCategoriesImagesFolder = LeagueTypeCategoriesImagesFolder;
            }
            if (!string.IsNullOrEmpty(PlayerOneThemesFolder))
            {
                SiteSettings.PlayerOneThemesFolder = PlayerOneThemesFolder;
            }
        }
    }
}

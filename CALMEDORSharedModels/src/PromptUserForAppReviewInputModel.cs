/*
 * Mirrors the download-tracker model, carrying a session, a decimal app version and device details
 * for an app review prompt request.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for PromptUserForAppReview API
    /// </summary>
    public class PromptUserForAppReviewInputModel
    {
        public string SessionID { get; set; }
        public decimal AppVersion { get; set; }
        public string DevicePlatform { get; set; }
        public string DeviceVersion { get; set; }

        public PromptUserForAppReviewInputModel(string sessionID, decimal appVersion, string devicePlatform, string deviceVersion)
        {
            SessionID = sessionID;
            AppVersion = appVersion;
            DevicePlatform = devicePlatform;
            DeviceVersion = deviceVersion;
        }
    }
}

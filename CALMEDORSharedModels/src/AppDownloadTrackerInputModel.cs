/*
 * Carries a session, a decimal app version and device details as one object for a
 * download-tracking request; the single constructor fills all four properties, which stay settable
 * afterwards.
 */
namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// model for inputting parameters for AppDownloadTracker API
    /// </summary>
    public class AppDownloadTrackerInputModel
    {
        public string SessionID { get; set; }
        /// <summary>
        /// Being a decimal, the version is one number such as 2.5, not a dotted string.
        /// </summary>
        public decimal AppVersion { get; set; }
        public string DevicePlatform { get; set; }
        public string DeviceVersion { get; set; }

        public AppDownloadTrackerInputModel(string sessionID, decimal appVersion, string devicePlatform, string deviceVersion)
        {
            SessionID = sessionID;
            AppVersion = appVersion;
            DevicePlatform = devicePlatform;
            DeviceVersion = deviceVersion;
        }
    }
}

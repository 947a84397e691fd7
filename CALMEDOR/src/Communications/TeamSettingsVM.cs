/*
 * Team settings for editing: team name, logo, up to two co-managers' names and emails, and flags
 * for notifications, visibility and permissions.
 */
namespace CALMEDOR.Communications
{
    public class TeamSettingsVM
    {
        // fields (members)
        private string _tl;

        // properties
        public string TeamName { get; set; }
        /// <summary>
        /// Backed by _tl. The setter assigns only when the value differs and raises no change
        /// notification.
        /// </summary>
        public string TeamLogo 
        {  
            get
            {
                return this._tl;
            }

            set
            {
                if (this._tl != value)
                {
                    this._tl = value;
                }
            }
        }
        /// <summary>
        /// Prefixes SiteSettings.TeamLogosFolder to the trimmed logo name; for example, " hawk.png"
        /// becomes the folder plus "hawk.png". A null TeamLogo throws on Trim.
        /// </summary>
        public string TeamLogoImageUrl 
        { 
            get
            {
                return SiteSettings.TeamLogosFolder + this.TeamLogo.Trim();
            } 
        }
        public bool HideEmail { get; set; }
        public bool CoManager { get; set; }
        public string CoManagerName { get; set; }
        public string CoManagerEmailAddress { get; set; }
        public bool SecondCoManager { get; set; }
        public string SecondCoManagerName { get; set; }
        public string SecondCoManagerEmailAddress { get; set; }
        public bool NotifyTrade { get; set; }
        public bool NotifyTradeBlock { get; set; }
        public bool NotifyMessages { get; set; }
        public bool DisableSlowDraftPickEmails { get; set; }
        public bool DisableAllChatNotifications { get; set; }
        public bool NotifyWeeklyResults { get; set; }
        public bool NotifyLineupReminder { get; set; }
        public bool PrimaryOwnerViewing { get; set; }
        public bool PlayerOneLeague { get; set; }
        public bool AllowCoManagerModifications { get; set; }
    }
}

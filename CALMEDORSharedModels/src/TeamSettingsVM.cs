/*
 * Carries one team's editable settings: its name and logo file, up to two co-managers with name
 * and email, privacy and notification switches, and whether the primary owner is viewing.
 */
using System;

namespace CALMEDOR.Shared.Models
{
    public class TeamSettingsVM
    {
        public string TeamName { get; set; }
        public string TeamLogo { get; set; }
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

        /// <summary>
        /// Prefixes SiteSettings.TeamLogosFolder to the trimmed TeamLogo, so "x.png " gives the
        /// folder plus "x.png"; a null TeamLogo throws on Trim.
        /// </summary>
        public string TeamLogoImageUrl { get { return (SiteSettings.TeamLogosFolder + TeamLogo.Trim()); } }
    }
}

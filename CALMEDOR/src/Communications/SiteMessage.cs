/*
 * Holds one site message record: its audience, optional league restriction, posting and expiry
 * times, confirmation and active flags, text, type and league type description, with no logic.
 */
using System;

namespace CALMEDOR.Communications
{
    public class SiteMessage
    {
        public int SiteMessageID { get; set; }
        public int AudienceID { get; set; }
        public int RestrictToLeagueID { get; set; }
        public DateTime PostDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public bool ConfirmRequiredSw { get; set; }
        public bool isActiveSw { get; set; }
        public string MessageText { get; set; }
        public int SiteMessageTypeID { get; set; }
        public string LeagueTypeDescription { get; set; }
    }
}

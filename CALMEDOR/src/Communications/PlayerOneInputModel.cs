/*
 * Request body for PlayerOne calls, carrying league type and cash league choice, draft pick and
 * speed, team name, theme, entry fee, credit use and location.
 */
namespace CALMEDOR.Communications
{
    public class PlayerOneInputModel
    {
        public string SessionID { get; set; } = default!;
        public string LTUID { get; set; } = default!;
        public int LeagueTypeID { get; set; }
        public int CashLeagueID { get; set; }
        public int DraftPick { get; set; }
        public string TeamName { get; set; } = default!;
        public int DraftSpeedSetting { get; set; }
        public int ThemeID { get; set; }
        public int ThemeAvatarID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueTypeDescription { get; set; } = default!;
        public int EntryFee { get; set; }
        public string ThemeDescription { get; set; } = default!;
        public int SiteUserID { get; set; }
        public string SessionAffiliateCode { get; set; } = default!;
        public bool UseCredit { get; set; }
        public int CreditTranID { get; set; }
        /// <summary>
        /// Both coordinates stay 0 until set, and 0,0 is itself a valid coordinate pair.
        /// </summary>
        public double Longitude { get; set; }
        public double Latitude { get; set; }

        public PlayerOneInputModel() { }

        /// <summary>
        /// Sets only SessionID; every other field is assigned afterwards, with ints starting at 0
        /// and UseCredit false.
        /// </summary>
        public PlayerOneInputModel(
            string sessionID)
        {
            SessionID = sessionID;
        }
    }
}

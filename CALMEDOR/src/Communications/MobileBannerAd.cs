namespace CALMEDOR.Communications
{
    public class MobileBannerAd
    {
        public int MobileBannerAdID { get; set; }
        public int CarouselID { get; set; }
        public string Description { get; set; }
        public string ImageFileName { get; set; }

        /// <summary>
        /// Throws if ImageFileName is null. The name is trimmed so stray padding does not break the
        /// URL.
        /// </summary>
        public string ImageUrl { get { return "https://site.example/images/ads/" + ImageFileName.Trim(); } }
        public int ActionType { get; set; }
        public string ActionParameter1 { get; set; }
        public DateTime EffectiveStartDate { get; set; }
        public DateTime EffectiveEndDate { get; set; }
        public int SortOrder { get; set; }
        public bool OpenPlayoffChallengeJoinPage { get; set; } // not pulled over from database, but set by the app
        public int PlayoffChallengeLeagueID { get; set; } // not pulled over from database, but set by the app
    }
}

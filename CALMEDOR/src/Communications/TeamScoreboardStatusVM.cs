namespace CALMEDOR.Communications
{
    /// <summary>
    /// Describes where one team stands for a scoreboard week, used to set up the scoreboard pages
    /// and their week navigation.
    /// </summary>
    public class TeamScoreboardStatusVM
    {
        public int CALMEDORLeagueTypeID { get; set; }

        /// <summary>
        /// For viewing from the perspective of one team, this indicates if they are in a league playoff game
        /// </summary>
        public bool InLeaguePlayoffs { get; set; }

        /// <summary>
        /// e.g. ThirdPlaceChampionship
        /// </summary>
        public string PlayoffsConfigCode { get; set; }

        /// <summary>
        /// For viewing from the perspective of one team, this indicates if they are in a contest playoff game
        /// </summary>
        public bool InContestPlayoffs { get; set; }

        /// <summary>
        /// Regular, Bowl, Toilet etc
        /// </summary>
        public string ContestPlayoffsType { get; set; }

        /// <summary>
        /// e.g. Toilet semifinal
        /// </summary>
        public string ContestPlayoffsName { get; set; }

        /// <summary>
        /// Most commonly 1. 5 in full mirror/toilet championship weeks
        /// </summary>
        public int NumOfH2HMatchupsForWeek { get; set; }

        /// <summary>
        /// When false the team has no H2H game this week, so HomeTeamIDForTeamH2HMatchup has
        /// nothing to point at.
        /// </summary>
        public bool TeamInH2HMatchup { get; set; }

        /// <summary>
        /// This data helps to initialize the carousel on the scoreboard page, so the correct matchup is shown when we navigate back to Scoreboard
        /// </summary>
        public int HomeTeamIDForTeamH2HMatchup { get; set; }

        /// <summary>
        /// From summary Scoreboard page - view the first Scoreboard listed (not necessarily the user's team)
        /// </summary>
        public int HomeTeamIDForFirstH2HMatchup { get; set; }

        /// <summary>
        /// LeagueStartNFLWeek and the last-week value bound the weeks that can be viewed;
        /// ViewingLeagueWeek is counted within the league, ViewingNFLWeek within the NFL season.
        /// </summary>
        public int LeagueStartNFLWeek { get; set; }

        public int LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships { get; set; }

        public int ViewingNFLWeek { get; set; }

        public int ViewingLeagueWeek { get; set; }
    }
}

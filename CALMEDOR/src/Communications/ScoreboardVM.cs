namespace CALMEDOR.Communications
{
    /// <summary>
    /// Scoreboard data for one league and week, read from the point of view of one team where the
    /// flags say so.
    /// </summary>
    public class ScoreboardVM
    {
        /// <summary>
        /// CALMEDOR LeagueType 1 = calmedor league, 2 = FAAB league, 99 = empire/invitational
        /// </summary>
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
        /// For viewing from the perspective of one team, indicates if they're actually in an H2H matchup for the week or on a bye week
        /// </summary>
        public bool ViewingTeamInH2HMatchup { get; set; }

        /// <summary>
        /// For list of scoreboard. Users who aren't in H2H matchups for the week will have zero.
        /// </summary>
        public List<MatchupScoreSummaryForMobile> Matchups { get; set; }

        /// <summary>
        /// TeamScores uses the same matchup shape as Matchups.
        /// </summary>
        public List<MatchupScoreSummaryForMobile> TeamScores { get; set; }

        /// <summary>
        /// LeaderboardScores holds contest rows; UsersTeamLeaderboardScore is the viewing team's
        /// own row, shown on its own.
        /// </summary>
        public List<TeamContestScoreForMobile> LeaderboardScores { get; set; }

        public TeamContestScoreForMobile UsersTeamLeaderboardScore { get; set; }

    }
}

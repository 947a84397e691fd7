/*
 * Scoreboard page data: league type, league and contest playoff state, whether the viewing team is
 * in a head-to-head matchup, matchup and team-score summaries, and leaderboard scores. The
 * constructor initialises nothing, so the lists and the user's score stay null until assigned,
 * unlike LeaderboardForScoreboardVM, which creates them.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using System.Runtime.CompilerServices;



using System.Diagnostics;    //Used for line numbers


namespace CALMEDOR.Shared.Models
{
    public class ScoreboardVM
    {
        public int CALMEDORLeagueTypeID { get; set; }
        public bool InLeaguePlayoffs { get; set; }
        public string PlayoffsConfigCode { get; set; } = null!;
        public bool InContestPlayoffs { get; set; }
        public string ContestPlayoffsType { get; set; } = null!;
        public string ContestPlayoffsName { get; set; } = null!;

        public bool ViewingTeamInH2HMatchup { get; set; }
        public List<MatchupScoreSummaryForMobile> Matchups { get; set; } = null!;
        public List<MatchupScoreSummaryForMobile> TeamScores { get; set; } = null!;
        public List<TeamContestScoreForMobile> LeaderboardScores { get; set; } = null!;
        public TeamContestScoreForMobile UsersTeamLeaderboardScore { get; set; } = null!;

        //DEAFULT CTOR
        public ScoreboardVM()
        { 
            
        }
    }
}

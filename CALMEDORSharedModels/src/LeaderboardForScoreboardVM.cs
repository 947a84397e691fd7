/*
 * Leaderboard data for a scoreboard: league type, contest-playoff flags and names, every team's
 * contest score, and the viewing user's own team score.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using System.Runtime.CompilerServices;



using System.Diagnostics;    //Used for line numbers


namespace CALMEDOR.Shared.Models
{
    public class LeaderboardForScoreboardVM
    {
        public int CALMEDORLeagueTypeID { get; set; }
        public bool InContestPlayoffs { get; set; }
        public string ContestPlayoffsType { get; set; } = null!;
        public string ContestPlayoffsName { get; set; } = null!;
        public List<TeamContestScoreForMobile> LeaderboardScores { get; set; } = null!;
        public TeamContestScoreForMobile UsersTeamLeaderboardScore { get; set; } = null!;

        //DEAFULT CTOR

        public LeaderboardForScoreboardVM()
        {
            // Both members start as empty objects, so a view can bind to them before any data
            // arrives without null checks.
            this.LeaderboardScores = new List<TeamContestScoreForMobile>();
            this.UsersTeamLeaderboardScore = new TeamContestScoreForMobile();
        }



    }
}

/*
 * Status needed to lay out a team's scoreboard: league type, league and contest playoff state,
 * head-to-head matchup count and home team IDs, and the league's first and last NFL weeks
 * alongside the weeks being viewed. The constructor sets nothing, so the string members stay null
 * until assigned.
 */
using Xamarin.Forms;
using System.Runtime.CompilerServices;



using System.Diagnostics;    //Used for line numbers


namespace CALMEDOR.Shared.Models
{
    public class TeamScoreboardStatusVM
    {
        public int CALMEDORLeagueTypeID { get; set; }
        public bool InLeaguePlayoffs { get; set; }
        public string PlayoffsConfigCode { get; set; } = null!;
        public bool InContestPlayoffs { get; set; }
        public string ContestPlayoffsType { get; set; } = null!;
        public string ContestPlayoffsName { get; set; } = null!;
        public int NumOfH2HMatchupsForWeek { get; set; }
        public bool TeamInH2HMatchup { get; set; }
        public int HomeTeamIDForTeamH2HMatchup { get; set; }
        public int HomeTeamIDForFirstH2HMatchup { get; set; } //used for no matchups view layout

        public int LeagueStartNFLWeek { get; set; }
        /// <summary>
        /// Upper bound for week browsing, counting league playoffs and contest championships as the
        /// name states.
        /// </summary>
        public int LeagueLastNFLWeekIncludingPlayoffsAndContestChampionships { get; set; }
        public int ViewingNFLWeek { get; set; }
        public int ViewingLeagueWeek { get; set; }
    //DEAFULT CTOR
            public TeamScoreboardStatusVM()
        { 
            
        }
    }
}

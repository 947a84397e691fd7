/*
 * Plain record of one team's contest standing in a league: rank, contest score, week points, and
 * counts of active players, players yet to play and minutes remaining.
 */
using Xamarin.Forms;
using System.Runtime.CompilerServices;

using CALMEDOR.Shared.Models;

namespace CALMEDOR.Shared.Models
{
    public class TeamContestScoreForMobile 
    {
        public int LeagueID { get; set; }
        public string DbID { get; set; } = null!;
        public int TeamID { get; set; }
        public string TeamName { get; set; } = null!;
        public int Rank { get; set; }
        public decimal ContestScore { get; set; }
        public decimal WeekPoints { get; set; }
        public int TeamActivePlayers { get; set; }
        public int TeamYetToPlay { get; set; }
        public int TeamMinutesRemaining { get; set; }
    }
}

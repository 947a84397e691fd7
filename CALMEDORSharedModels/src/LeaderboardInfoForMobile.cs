/*
 * Groups two lists of leaderboard rows; the empty constructor leaves both lists null until a
 * caller assigns them.
 */
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class LeaderboardInfoForMobile
    {
        public List<LeaderboardItemForMobile> LeaderboardItems { get; set; }
        public List<LeaderboardItemForMobile> UsersTeams { get; set; }

        public LeaderboardInfoForMobile()
        {
        }


    }
}

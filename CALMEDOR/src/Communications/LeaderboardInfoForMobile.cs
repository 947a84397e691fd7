/*
 * Pairs the overall leaderboard rows with a UsersTeams list of the same row type. Both lists are
 * null until assigned.
 */
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class LeaderboardInfoForMobile
    {
        public List<LeaderboardItemForMobile> LeaderboardItems { get; set; }
        public List<LeaderboardItemForMobile> UsersTeams { get; set; }
    }
}

/*
 * Bundles join availability with the user's team counts; both start null.
 */
namespace CALMEDOR.Communications
{
    public class PlayoffChallengeJoinContestsVM
    {
        public PlayoffChallengeJoinInfo JoinInfo { get; set; }
        public PlayoffChallengeUsersTeamCounts UsersTeamCounts { get; set; }
    }
}

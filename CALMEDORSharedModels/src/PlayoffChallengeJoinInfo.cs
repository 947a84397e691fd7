/*
 * Gathers what is needed to join playoff challenge contests. PlayoffChallengeJoinInfo holds a sale
 * flag, a league ID for each contest variant and how many teams in each variant are still unowned.
 * PlayoffChallengeUsersTeamCounts holds how many teams the user owns in each variant, together
 * with the Max team limits. PlayoffChallengeJoinContestsVM pairs the two objects so they travel
 * together.
 */
namespace CALMEDOR.Shared.Models
{
    public class PlayoffChallengeJoinContestsVM
    {
        public PlayoffChallengeJoinInfo JoinInfo { get; set; }
        public PlayoffChallengeUsersTeamCounts UsersTeamCounts { get; set; }
    }
    public class PlayoffChallengeJoinInfo
    {
        public bool PCDROpenForSale { get; set; }
        public int CALMEDORPlayoffChallengeLeagueID { get; set; }
        public int FPCPlayoffChallengeLeagueID { get; set; }
        public int CALMEDORPlayoffChallengeDRLeagueID { get; set; }
        public int FPCPlayoffChallengeDRLeagueID { get; set; }
        public int FPCPlayoffChallengeDRBLeagueID { get; set; }
        public int NumUnownedTeamsInFFPCPC { get; set; }
        public int NumUnownedTeamsInFPCPC { get; set; }
        public int NumUnownedTeamsInFFPCDRPC { get; set; }
        public int NumUnownedTeamsInFPCDRPC { get; set; }
        public int NumUnownedTeamsInFPCDRPCB { get; set; }
    }
    public class PlayoffChallengeUsersTeamCounts
    {
        public int NumOwnedTeamsInFFPCPC { get; set; }
        public int NumOwnedTeamsInFPCPC { get; set; }
        public int NumOwnedTeamsInFFPCDRPC { get; set; }
        public int NumOwnedTeamsInFPCDRPC { get; set; }
        public int NumOwnedTeamsInFPCDRPC_B { get; set; }
        public int MaxTeamsIn200PC { get; set; }
        public int MaxTeamsIn35PC { get; set; }
        public int MaxTeamsIn200DRPC { get; set; }
        public int MaxTeamsIn35DRPC { get; set; }
    }
}

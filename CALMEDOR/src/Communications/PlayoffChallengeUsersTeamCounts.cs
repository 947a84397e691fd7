/*
 * Holds five owned-team counts and four maximum-team limits for playoff challenge contests; every
 * value defaults to 0.
 */
namespace CALMEDOR.Communications
{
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

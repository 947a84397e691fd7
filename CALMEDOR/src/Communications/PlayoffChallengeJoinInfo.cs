/*
 * Carries whether PCDR is open for sale, five league IDs and five unowned-team counts whose
 * suffixes closely mirror the owned counts in PlayoffChallengeUsersTeamCounts. All numbers default
 * to 0.
 */
namespace CALMEDOR.Communications
{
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
}

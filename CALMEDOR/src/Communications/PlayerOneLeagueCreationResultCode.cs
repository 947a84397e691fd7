/*
 * Result codes for league creation: 1 for success, 100 for an exception.
 */
namespace CALMEDOR.Communications
{
    public class PlayerOneLeagueCreationResultCode
    {
        public const int LeagueCreationCompletedSuccessfully = 1;
        public const int ExceptionCreatingLeague = 100;
    }
}

/*
 * Integer result codes: 1 is success, 2 to 6 each name a specific rejection, and 100 is an unknown
 * exception.
 */
namespace CALMEDOR.Communications
{
    public class PlayerOneResultCode
    {
        public const int OperationSuccessful = 1;
        public const int InvalidSessionID = 2;
        public const int InvalidLeagueType = 3;
        public const int InvalidCashLeague = 4;
        public const int InsufficientFunds = 5;
        public const int InvalidLTUID = 6;
        public const int UnknownException = 100;
    }
}

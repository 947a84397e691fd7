/*
 * Result codes for prize redemption: 0 for an exception, 1 for success, and 2 to 5 for session,
 * login and selection-count failures.
 */
namespace CALMEDOR.Shared.Models
{
    public class RedeemPrizesResultCode
    {
        public const int CodeException = 0;
        public const int PrizesRedeemedSuccessfully = 1;
        public const int InvalidSessionID = 2;
        public const int UserNotLoggedIn = 3;
        public const int NoPrizeSelectedForAward = 4;
        public const int MultiplePrizeSelectedForAward = 5;
    }
}

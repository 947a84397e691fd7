/*
 * Result codes for withdrawal and W9 calls: 1 and 2 for success, the 100s for session, login and
 * balance problems, 200 for a required W9 form and 500 for an exception.
 */
namespace CALMEDOR.Shared.Models
{
    public class WithdrawalRequestResultCode
    {
        /// <summary>
        /// W9FormCompletedSuccessfully and ACHWithdrawalRequestSubmittedSuccessfully both equal 1,
        /// so the value alone does not say which one succeeded; the call that returned it does.
        /// </summary>
        public const int W9FormCompletedSuccessfully = 1;
        public const int ACHWithdrawalRequestSubmittedSuccessfully = 1;
        public const int CheckWithdrawalRequestSubmittedSuccessfully = 2;
        public const int InvalidSessionID = 100;
        public const int UserNotLoggedIn = 101;
        public const int WithdrawalAmountAboveAccountBalance = 103;
        public const int W9FormRequired = 200;
        public const int CodeException = 500;
    }
}

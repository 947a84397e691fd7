/*
 * Carries a user's profile fields and account transaction history, with transaction dates, amounts
 * and balances kept as preformatted strings; only AmountDescription has logic.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CALMEDOR.Communications
{
    public class UserProfileViewModel
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string ZIP { get; set; }

        public string PhoneNumber { get; set; }

        public List<AccountTransactionMobileVM> Transactions { get; set; }
    }

    public class AccountTransactionMobileVM
    {
        public string TransactionDate { get; set; }

        public string Description { get; set; }

        public string Amount { get; set; }
        /// <summary>
        /// A status of exactly "Credit Added", compared case-sensitively, replaces the amount with
        /// that text; any other status, including null, shows Amount as given.
        /// </summary>
        public string AmountDescription
        {
            get
            {
                if (Status == "Credit Added")
                {
                    return "Credit Added";
                }

                return Amount;
            }
        }

        public string AccountBalance { get; set; }

        public string Status { get; set; }
    }
}

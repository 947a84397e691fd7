using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Profile data plus the user's transaction history.
    /// </summary>
    public class UserProfileViewModel
    {
        /// <summary>
        /// the first name of the user
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// the last name of the user
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// the user's email address
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// the nickname of the user
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// address line 1 for the user
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        /// address line 2 for the user
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        /// the user's city
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// the user's state
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// the user's country
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// the user's zip code
        /// </summary>
        public string ZIP { get; set; }

        /// <summary>
        /// the user's phone number
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// the money transactions for the user
        /// </summary>
        public List<AccountTransactionMobileVM> Transactions { get; set; }

        /// <summary>
        /// Transactions is not initialized and stays null unless the JSON supplies it.
        /// </summary>
        public UserProfileViewModel()
        {

        }
    }
}

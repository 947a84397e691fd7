/*
 * Holds a withdrawal request and its payout details. Separate constructors cover a session-only
 * call, an amount with a type, a bank-account payout, a postal payout and a lookup of an existing
 * transaction.
 */
namespace CALMEDOR.Shared.Models
{
    public class WithdrawalRequestInputModel
    {
        public string SessionID { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// WithdrawalType is a plain int, and the constructors do not check it against the payout
        /// fields they fill.
        /// </summary>
        public int WithdrawalType { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
        public string AccountNumber { get; set; }
        public string RoutingNumber { get; set; }
        public int WithdrawalRequestAccountTranID { get; set; }

        public WithdrawalRequestInputModel()
        {

        }
        public WithdrawalRequestInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
        public WithdrawalRequestInputModel(string sessionID, decimal amount, int withdrawalType)
        {
            SessionID = sessionID;
            Amount = amount;
            WithdrawalType = withdrawalType;
        }
        /// <summary>
        /// This is the bank-account form. The postal fields it assigns are given empty strings
        /// instead of being left null, so they are present as blank values.
        /// </summary>
        public WithdrawalRequestInputModel(string sessionID, decimal amount, int withdrawalType, string accountNumber, string routingNumber)
        {
            SessionID = sessionID;
            Amount = amount;
            WithdrawalType = withdrawalType;
            AccountNumber = accountNumber;
            RoutingNumber = routingNumber;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
        }
        /// <summary>
        /// This is the postal form. AccountNumber and RoutingNumber are set to empty strings, so
        /// the bank fields are blank, not null, when this form is used.
        /// </summary>
        public WithdrawalRequestInputModel(string sessionID, decimal amount, int withdrawalType, string address1, string address2, string city, string state, string country, string zip)
        {
            SessionID = sessionID;
            Amount = amount;
            WithdrawalType = withdrawalType;
            AccountNumber = string.Empty;
            RoutingNumber = string.Empty;
            Address1 = address1;
            Address2 = address2;
            City = city;
            State = state;
            Country = country;
            Zip = zip;
        }
        /// <summary>
        /// (string, int) differs from (string, decimal, int), so new WithdrawalRequestInputModel(s,
        /// 42) binds here and sets only the transaction ID. Amount stays 0.
        /// </summary>
        public WithdrawalRequestInputModel(string sessionID, int accountTranID)
        {
            SessionID = sessionID;
            WithdrawalRequestAccountTranID = accountTranID;
        }
    }
}

/*
 * Data carriers for the add-funds and deposit-validation flow. AddFundsSettings holds saved card
 * and payment-profile details plus lookup lists. AddFundsViewModel carries the account balance
 * with lookup lists that start empty. ValidateDeposit pairs the deposit inputs (two state strings
 * and an amount) with a ValidateDepositResult, which says whether the deposit is allowed and can
 * carry an exception form built from StateDepositLimitFormElement entries. No type here holds
 * logic beyond storing values.
 */
using System.Collections.Generic;
using CALMEDOR;

namespace CALMEDOR.Communications
{
    /// <summary>
    /// Has no constructor, so every List property starts as null and the strings start as null,
    /// unlike AddFundsViewModel, whose constructor creates its lists.
    /// </summary>
    public class AddFundsSettings
    {
        public bool Status { get; set; }

        public int ResultCode { get; set; }

        public string Msg { get; set; }

        public string CustomerProfileID { get; set; }

        public string CustomerPaymentProfileID { get; set; }

        public bool CCInfoFound { get; set; }

        public string CardNumber { get; set; }

        public string CardType { get; set; }

        public string CardExpiryMonth { get; set; }

        public string CardExpiryYear { get; set; }

        public List<Lookup> CreditCards { get; set; }

        public List<Lookup> States { get; set; }

        public List<Lookup> Countries { get; set; }

        public List<Lookup> CreditCardExpiryMonths { get; set; }
    }

    public class AddFundsViewModel
    {
        public decimal UserAccountBalance { get; set; }

        public List<Lookup> CreditCards { get; set; }

        public List<Lookup> States { get; set; }

        public List<Lookup> Countries { get; set; }

        public List<Lookup> CreditCardExpiryMonths { get; set; }

        /// <summary>
        /// Creating all four lists here lets callers add to them or loop over them at once without
        /// null checks.
        /// </summary>
        public AddFundsViewModel()
        {
            this.CreditCards = new List<Lookup>();
            this.States = new List<Lookup>();
            this.Countries = new List<Lookup>();
            this.CreditCardExpiryMonths = new List<Lookup>();
        }
    }

    /// <summary>
    /// The state and amount properties are the inputs, and ValidationResult holds the outcome.
    /// Message, Status and ResultCode sit beside the result as separate fields.
    /// </summary>
    public class ValidateDeposit
    {
        public string UsersHomeState
        {
            get;
            set;
        }

        public string UsersLocatedInState
        {
            get;
            set;
        }

        public decimal DepositAmount
        {
            get;
            set;
        }

        public ValidateDepositResult ValidationResult
        {
            get;
            set;
        }
        public string Message { get; set; }
        public bool Status { get; set; }
        public int ResultCode { get; set; }


        /// <summary>
        /// Leaves ValidationResult null, DepositAmount at 0 and the strings null until the caller
        /// assigns them.
        /// </summary>
        public ValidateDeposit()
        {
        }
    }

    public class ValidateDepositResult
    {

        public bool AllowDeposit
        {
            get;
            set;
        }

        public bool AllowException
        {
            get;
            set;
        }

        public bool UserHasCompletedExceptionForm
        {
            get;
            set;
        }

        public decimal DepositLimitSetByUser
        {
            get;
            set;
        }

        public string Message { get; set; }
        public int ExceptionFormID { get; set; }

        public string ExceptionFormHtml
        {
            get;
            set;
        }

        /// <summary>
        /// Not initialized by the constructor, so this list is null unless set, even when
        /// ExceptionFormHtml is filled.
        /// </summary>
        public List<StateDepositLimitFormElement> ExceptionFormElements
        {
            get;
            set;
        }

        public ValidateDepositResult()
        {
        }

    }

    /// <summary>
    /// One field of a deposit-limit exception form, linked to its form by ExceptionFormID.
    /// ElementType and DataType are plain ints whose values are not interpreted anywhere in this
    /// code.
    /// </summary>
    public class StateDepositLimitFormElement
    {
        public int StateDepositLimitFormElementID
        {
            get;
            set;
        }

        public int ExceptionFormID
        {
            get;
            set;
        }

        public string ElementDOMID
        {
            get;
            set;
        }

        public int ElementType
        {
            get;
            set;
        }

        public bool Mandatory
        {
            get;
            set;
        }

        public bool DepositLimitValue
        {
            get;
            set;
        }

        public string PrepopulatedValueCode
        {
            get;
            set;
        }

        public string PrepopulatedValue
        {
            get;
            set;
        }

        public string Label
        {
            get;
            set;
        }

        public int DataType
        {
            get;
            set;
        }

        /// <summary>
        /// MinValue and MaxValue are stored as given; nothing here checks that MinValue is not
        /// greater than MaxValue.
        /// </summary>
        public int MinValue
        {
            get;
            set;
        }

        public int MaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the value entered for this element; it starts as null.
        /// </summary>
        public string Response
        {
            get;
            set;
        }

    }
}

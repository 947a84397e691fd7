/*
 * Describes one withdrawal transaction and derives its display values: a Y or N confirmed label,
 * whether to offer resending the confirmation email, a label color, a My Teams status line and
 * date strings with an ET suffix. TranStatus supplies the codes StatusID is compared with.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CALMEDOR.Communications
{
    public class WithdrawalRequest
    {
        public int AccountTranID { get; set; }
        public int SiteUserID { get; set; }
        public string SiteUserEmailAddress { get; set; }
        public int StatusID { get; set; }
        public DateTime TransactionCreationDate { get; set; }
        public DateTime PaymentDate { get; set; }
        public decimal Amount { get; set; }
        public int WithdrawalType { get; set; }
        public Guid WithdrawalRequestGUID { get; set; }
        public DateTime WithdrawalRequestAddedDate { get; set; }
        public bool WithdrawalRequestConfirmedSw { get; set; }
        public DateTime WithdrawalRequestConfirmedDate { get; set; }

        public string WithdrawalRequestConfirmedLabel
        {
            get
            {
                if (WithdrawalRequestConfirmedSw)
                {
                    return "Y";
                }

                return "N";
            }
        }

        /// <summary>
        /// Shown only while the request is pending and not yet confirmed; a completed or credit
        /// status, or a confirmed request, hides it.
        /// </summary>
        public bool ShowResendConfirmationEmailButton
        {
            get
            {
                if (StatusID == TranStatus.Pending && !WithdrawalRequestConfirmedSw)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Orange for completed withdrawals; pending, credit and any other status stay green.
        /// </summary>
        public string WithdrawalLabelColor
        {
            get
            {
                var thisLabelColor = "green";

                if (StatusID == TranStatus.Completed)
                {
                    return "orange";
                }

                return thisLabelColor;
            }
        }

        /// <summary>
        /// Starts with the amount in whole currency units, e.g. 150 gives "$150 " in a US culture,
        /// then adds the pending or processed wording; any other status, such as Credit, leaves
        /// just the amount and trailing space.
        /// </summary>
        public string WithdrawalLabelForMyTeams
        {
            get
            {
                var thisLabel = Amount.ToString("C0") + " ";

                switch (StatusID)
                {
                    case TranStatus.Pending:
                        thisLabel += "Withdrawal Pending";
                        break;

                    case TranStatus.Completed:
                        thisLabel += "Withdrawal Processed";
                        break;
                }

                return thisLabel;
            }
        }

        public string WithdrawalModalText { get; set; }

        /// <summary>
        /// Formats in 24-hour time with a fixed ET suffix; the stored value is not converted.
        /// </summary>
        public string PaymentDateStr
        {
            get
            {
                return PaymentDate.ToString("MM-dd-yyyy HH:mm ") + " ET";
            }
        }

        public string WithdrawalRequestConfirmedDateStr
        {
            get
            {
                return WithdrawalRequestConfirmedDate.ToString("MM-dd-yyyy HH:mm ") + " ET";
            }
        }
    }

    /// <summary>
    /// Declared as constants so they can serve as case labels in WithdrawalLabelForMyTeams.
    /// </summary>
    public class TranStatus
    {
        public const int Pending = 1;
        public const int Completed = 2;
        public const int Credit = 3;
    }
}

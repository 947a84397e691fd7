using System;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Withdrawal request with its display helpers; StatusID holds the TranStatus values.
    /// </summary>
    public class WithdrawalRequest
    {
        /// <summary>
        /// the unique ID of the withdrawal request itself
        /// </summary>
        public int AccountTranID { get; set; }

        /// <summary>
        /// the SiteUserID of the user the payment is coming from
        /// </summary>
        public int SiteUserID { get; set; }

        /// <summary>
        /// the email address of the user the payment is coming from
        /// </summary>
        public string SiteUserEmailAddress { get; set; }

        /// <summary>
        /// the 'pending' or 'complete' status of the withdrawal request (e.g. was the payment made or not?)
        /// </summary>
        public int StatusID { get; set; }

        /// <summary>
        /// the date the user initially made the request for the withdrawal
        /// </summary>
        public DateTime TransactionCreationDate { get; set; }

        /// <summary>
        /// the date that the money left an CALMEDOR account
        /// </summary>
        public DateTime PaymentDate { get; set; }

        /// <summary>
        /// the amount the user wants to withdraw from his account
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 1 = Check, 2 = PayPal, 3 = Venmo
        /// </summary>
        public int WithdrawalType { get; set; }

        /// <summary>
        /// Empty Guid unless the server sets it.
        /// </summary>
        public Guid WithdrawalRequestGUID { get; set; }

        /// <summary>
        /// the date time the withdrawal request was created so we can past a confirmation
        /// email link is only good for 24 hours after it's been created
        /// </summary>
        public DateTime WithdrawalRequestAddedDate { get; set; }

        /// <summary>
        /// indicates whether the user has confirmed his withdrawal request
        /// </summary>
        public bool WithdrawalRequestConfirmedSw { get; set; }

        /// <summary>
        /// if the user has confirmed his withdrawal request, the date he did it
        /// </summary>
        public DateTime WithdrawalRequestConfirmedDate { get; set; }

        /// <summary>
        /// a "bool to Y or N" derived property that we can bind to a label property in the UI
        /// </summary>
        public string WithdrawalRequestConfirmedLabel
        {
            get
            {
                // "Y" only when the request is confirmed.
                return this.WithdrawalRequestConfirmedSw == false ? "N" : "Y";
            }
        }

        /// <summary>
        /// a derived property that gives us a nicer way to determine whether we should show
        /// the button to the user that allows him to resend the confirmation email - e.g. when
        /// the withdrawal is still pending and he hasn't confirmed it
        /// </summary>
        public bool ShowResendConfirmationEmailButton
        {
            get
            {
                // True only while the request is Pending and unconfirmed; a completed request
                // never shows the resend button.
                return this.StatusID == TranStatus.Pending && this.WithdrawalRequestConfirmedSw == false;
            }
        }

        /// <summary>
        /// a derived property that gives us a simpler way to determine what color
        /// the text needs to be in the label on the users my teams screen for the
        /// withdrawal
        /// </summary>
        public string WithdrawalLabelColor
        {
            get
            {
                // Completed is orange and every other status, Credit and unknown values included,
                // is green.
                var sClr = "green";

                return this.StatusID == TranStatus.Completed ? "orange" : sClr;
            }
        }

        /// <summary>
        /// a derived property that gets the label that needs to be attached to the withdrawal
        /// for displaying it to the user in the Available Teams tab on mobile My Teams
        /// </summary>
        public string WithdrawalLabelForMyTeams
        {
            get
            {
                // "C2" uses the current culture, so the symbol and separators vary by device; for
                // example 25.5 gives "$25.50 " under en-US. Statuses other than Pending and
                // Completed leave only the amount with its trailing space.
                var s = this.Amount.ToString("C2") + " ";

                switch (this.StatusID)
                {
                    case TranStatus.Pending:
                        s += "Withdrawal Pending";
                        break;
                    case TranStatus.Completed:
                        s += "Withdrawal Processed";
                        break;
                }

                return s;
            }
        }
        public string WithdrawalModalText { get; set; }

        public string PaymentDateStr
        {
            get
            {
                // The format string already ends in a space, so the output has two spaces before
                // "ET", as in "01-05-2024 14:30  ET". An unset PaymentDate prints as "01-01-0001
                // 00:00  ET". The "ET" label is appended as-is, with no time zone conversion.
                return this.PaymentDate.ToString("MM-dd-yyyy HH:mm ") + " ET";
            }
        }

        public string WithdrawalRequestConfirmedDateStr
        {
            get
            {
                // Same format as PaymentDateStr, so an unconfirmed request shows the
                // DateTime.MinValue date.
                return this.WithdrawalRequestConfirmedDate.ToString("MM-dd-yyyy HH:mm ") + " ET";
            }
        }
    }
}

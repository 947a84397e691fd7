/*
 * Holds the result of a user verification lookup, meaning a found flag, result code and message,
 * together with the user's identity and contact details and four attestation flags. It has no
 * logic, and the date of birth is a plain string, so nothing here validates or parses it.
 */
using System.ComponentModel.DataAnnotations;

namespace CALMEDOR.Communications
{
    public class UserVerificationPendingVM
    {
        public bool UserFound { get; set; }
        public int ResultCode { get; set; }
        public string Message { get; set; }
        public int SiteUserID { get; set; }
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Address { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string Zip { get; set; }

        public string PhoneNumber1 { get; set; }

        public string Dob { get; set; }

        public string AdditionalInfo1 { get; set; }

        public bool NotEmployee { get; set; }

        public bool NotFantasyOperator { get; set; }

        public bool NotAthlete { get; set; }

        public bool AccurateInfo { get; set; }
    }
}

/*
 * Holds a session, an email and an MFA code for multi-factor authentication calls; it sits in the
 * CALMEDOR.Communications namespace.
 */
namespace CALMEDOR.Communications
{
    /// <summary>
    /// model for inputting parameters for MFA API
    /// </summary>
    public class MFAInputModel
    {
        public string SessionID { get; set; }
        public string Email { get; set; }
        public string MFACode { get; set; }

        /// <summary>
        /// Every constructor sets SessionID to an empty string and also empties any other field it
        /// is not given, so properties start non-null unless null is passed in.
        /// </summary>
        public MFAInputModel()
        {
            SessionID = string.Empty;
            Email = string.Empty;
            MFACode = string.Empty;
        }

        public MFAInputModel(string email)
        {
            SessionID = string.Empty;
            Email = email;
            MFACode = string.Empty;
        }

        public MFAInputModel(string email, string mfacode)
        {
            SessionID = string.Empty;
            Email = email;
            MFACode = mfacode;
        }
    }
}

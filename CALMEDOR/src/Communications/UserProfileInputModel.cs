namespace CALMEDOR.Communications
{
    /// <summary>
    /// Input for a profile update. SessionID identifies the caller, and the new password is sent
    /// twice alongside the old one.
    /// </summary>
    public class UserProfileInputModel
    {
        public string SessionID { get; set; }
        public string DisplayName { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string NewPasswordConfirm { get; set; }
        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
    }
}

namespace CALMEDOR.Communications
{
    public class UserVerificationPendingInputModel
    {
        public string SessionID { get; set; }
        public string UserVerificationPendingEmail { get; set; }
        public int SiteUserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public string Dob { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// Email-only form. Every other member keeps its default, so SiteUserID is 0, Latitude and
        /// Longitude are 0, and the strings are null.
        /// </summary>
        public UserVerificationPendingInputModel(string userVerificationPendingEmail)
        {
            UserVerificationPendingEmail = userVerificationPendingEmail;
        }

        /// <summary>
        /// vm must not be null. UserVerificationPendingEmail, Latitude and Longitude are not copied
        /// and keep their defaults. PhoneNumber takes vm.PhoneNumber1.
        /// </summary>
        public UserVerificationPendingInputModel(UserVerificationPendingVM vm)
        {
            SiteUserID = vm.SiteUserID;
            FirstName = vm.FirstName;
            LastName = vm.LastName;
            Address = vm.Address;
            Address2 = vm.Address2;
            City = vm.City;
            State = vm.State;
            Zip = vm.Zip;
            Country = vm.Country;
            PhoneNumber = vm.PhoneNumber1;
            Dob = vm.Dob;
        }
    }
}

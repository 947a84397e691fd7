/*
 * Pairs a role ID with its name; both start null.
 */
namespace CALMEDOR.Communications
{
    public class MembershipRole
    {
        public string RoleID { get; set; }
        public string RoleName { get; set; }

        public MembershipRole() { }
    }
}

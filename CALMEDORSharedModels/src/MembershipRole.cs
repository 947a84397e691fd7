/*
 * Carries a role identifier and a role name as two strings.
 */
namespace CALMEDOR.Shared.Models
{
    public class MembershipRole
    {
        public string RoleID { get; set; }
        public string RoleName { get; set; }

        public MembershipRole()
        {

        }
    }
}

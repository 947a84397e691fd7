/*
 * Declares one operation for setting the app icon's badge count to a given integer.
 */
namespace CALMEDOR.Services
{
    public interface IAppIconServices
    {
        void SetBadgeCount(int badgeCount);
    }
}

/*
 * Declares a contract for setting a badge count on the app icon.
 */
namespace CALMEDOR
{
    public interface IAppIconServices
    {
        void SetBadgeCount(int badgeCount);
    }
}

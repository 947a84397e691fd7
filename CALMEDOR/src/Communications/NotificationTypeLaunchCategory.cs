/*
 * Lists the categories a notification can launch into; None is zero, so it is the enum's default
 * value.
 */
namespace CALMEDOR.Communications
{
    public enum NotificationTypeLaunchCategory
    {
        None = 0,
        LeagueChat = 1,
        DraftRoom = 2,
        Trade = 3,
        Custom = 4,
    }
}

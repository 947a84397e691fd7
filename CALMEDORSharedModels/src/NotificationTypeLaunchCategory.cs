/*
 * Lists the notification launch categories; None is first, so it is the default value.
 */
namespace CALMEDOR.Shared.Models
{
	public enum NotificationTypeLaunchCategory
	{
		None,
		LeagueChat,
		DraftRoom,
		Trade,
		Custom
	}
}

/*
 * Names the integer result codes of a team settings update as constants, so callers compare
 * against names rather than bare numbers.
 */
namespace CALMEDOR.Shared.Models
{
    public class UpdateTeamSettingsResultCode
    {
        public const int TeamSettingsUpdateSuccessful = 1;
        public const int InvalidSessionID = 2;
        public const int TeamOwnerInformationNotFound = 3;
        public const int InvalidLTUID = 4;
        public const int UnknownException = 100;
    }
}

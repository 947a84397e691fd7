/*
 * Result codes for league-details calls: 1 means success, and 2 and 3 name which identifier was
 * rejected.
 */
namespace CALMEDOR.Shared.Models
{
    public class LeagueDetailsResultCode
    {
        public const int Success = 1;
        public const int InvalidSessionID = 2;
        public const int InvalidLTUID = 3;
    }
}

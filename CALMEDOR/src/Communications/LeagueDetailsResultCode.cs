/*
 * Integer result codes for a league details request, where 1 means success.
 */
namespace CALMEDOR.Communications
{
    public class LeagueDetailsResultCode
    {
        public const int Success = 1;

        public const int InvalidSessionID = 2;
        public const int InvalidLTUID = 3;
        
    }
}

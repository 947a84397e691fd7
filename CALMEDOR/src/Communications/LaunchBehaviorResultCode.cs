/*
 * Integer result codes for launch behavior calls: 1 means success and 100 an unknown exception.
 */
namespace CALMEDOR.Communications
{
    public class LaunchBehaviorResultCode
    {
        public const int OperationSuccessful = 1;
        public const int UnknownException = 100;
    }
}

/*
 * Carries one flag, AllowiOSFirebaseReset, false unless set.
 */
namespace CALMEDOR.Communications
{
    public class UserTroubleshootingVM
    {
        public bool AllowiOSFirebaseReset { get; set; }
    }
}

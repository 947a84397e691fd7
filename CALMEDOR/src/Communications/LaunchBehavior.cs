/*
 * Launch instructions made up of an action type, a screen name, a lobby category ID and a message.
 */
namespace CALMEDOR.Communications
{
    public class LaunchBehavior
    {
        public string AppLaunchActionType { get; set; }
        public string LaunchAppScreen { get; set; }
        public int AppLobbyCategoryID { get; set; }
        public string Message { get; set; }
    }
}

/*
 * Declares two alerts, long and short, each showing a message string.
 */
namespace CALMEDOR.Services
{
    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}

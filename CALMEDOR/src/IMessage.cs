/*
 * Declares a contract for showing a message as a short or long alert.
 */
namespace CALMEDOR
{
    public interface IMessage
    {
        void ShortAlert(string message);

        void LongAlert(string message);
    }
}

/*
 * Declares a contract with a single operation for hiding the keyboard.
 */
namespace CALMEDOR
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}

/*
 * Declares one parameterless operation for hiding the keyboard.
 */
namespace CALMEDOR.Services
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}

/*
 * Declares a contract to enable a dark theme, passing a darkKeyboard flag.
 */
namespace CALMEDOR
{
    public interface IChangeTheme
    {
        void EnableDarkTheme(bool darkKeyboard);
    }
}

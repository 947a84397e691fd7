/*
 * Declares one switch that turns the dark theme on or off with a flag.
 */
namespace CALMEDOR.Services
{
    public interface IChangeTheme
    {
        void EnableDarkTheme(bool enable);
    }
}

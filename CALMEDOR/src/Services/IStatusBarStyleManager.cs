/*
 * Declares two status bar styles: a colour given as a hex string, or white.
 */
namespace CALMEDOR.Services
{
    public interface IStatusBarStyleManager
    {
        void SetColoredStatusBar(string hexColor);
        void SetWhiteStatusBar();
    }
}

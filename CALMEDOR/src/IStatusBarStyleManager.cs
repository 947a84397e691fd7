/*
 * Declares a contract for making the status bar white or setting it to a hex color.
 */
namespace CALMEDOR
{
    public interface IStatusBarStyleManager
    {
        void SetWhiteStatusBar();

        void SetColoredStatusBar(string hexColor);
    }
}

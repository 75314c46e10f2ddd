/*
 * Lets shared code color the status bar from a hex string or make it white.
 */
namespace SyroLix.Interfaces
{
    public interface IStatusBarStyleManager
    {
        void SetColoredStatusBar(string hexColor);
        void SetWhiteStatusBar();
    }
}

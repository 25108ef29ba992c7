/*
 * Contract for hiding and showing the status bar, one method each.
 */
namespace App5
{
    public interface IStatusBar
    {
        void HideStatusBar();
        void ShowStatusBar();
    }
}

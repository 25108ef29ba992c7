// Stand-in for Rg.Plugins.Popup (not served here): the animation a popup page appears and disappears with.
namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation
    {
    }
}

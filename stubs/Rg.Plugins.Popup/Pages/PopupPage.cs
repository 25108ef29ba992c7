// Stand-in for Rg.Plugins.Popup (not served here): the page shown as a popup above the current page.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        public IPopupAnimation Animation { get; set; }

        /// <summary>
        /// Called for a tap outside the popup's content; true closes the popup.
        /// </summary>
        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }
    }
}

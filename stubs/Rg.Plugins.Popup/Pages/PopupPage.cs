// Stand-in for Rg.Plugins.Popup (not served here): the page shown as a popup above the current page.
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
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

        /// <summary>
        /// A tap outside the content of the top popup (the host's part); the popup closes when OnBackgroundClicked says so.
        /// </summary>
        public void SendBackgroundClick()
        {
            if (OnBackgroundClicked() && PopupNavigation.Instance.PopupStack.Count > 0 && PopupNavigation.Instance.PopupStack[^1] == this)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }

        /// <summary>
        /// Back with this popup on top: false lets the popup close (a page's own back would pop a modal page instead).
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}

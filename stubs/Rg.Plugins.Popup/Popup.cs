// Stand-in for Rg.Plugins.Popup (not served here): joins the popup stack to the Forms platform of the activity.
using System.Linq;
using Android.Content;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Platform.Android;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// The popups are drawn above the pages of the activity (a new activity starts with none);
        /// back goes to the top popup first, which closes unless it takes the back press itself.
        /// </summary>
        public static void Init(Context context)
        {
            ((PopupNavigation)PopupNavigation.Instance).stack.Clear();
            Overlays.Popups = () => PopupNavigation.Instance.PopupStack;
            Overlays.PopupBack = () =>
            {
                var top = PopupNavigation.Instance.PopupStack.LastOrDefault();
                if (top != null && !top.SendBackButtonPressed())
                {
                    PopupNavigation.Instance.PopAsync();
                }
                return top != null;
            };
        }
    }
}

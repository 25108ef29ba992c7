// Stand-in hooks of the Forms platform for stand-ins that draw above the pages.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.Platform.Android
{
    public static class Overlays
    {
        /// <summary>HOOK (Rg.Plugins.Popup): the popup pages on the screen, bottom first. They get renderers like pages; the popup stand-in sends their Appearing and Disappearing.</summary>
        public static Func<IEnumerable<Page>> Popups;

        /// <summary>HOOK (Rg.Plugins.Popup): back with a popup on the screen; true when it took the back press.</summary>
        public static Func<bool> PopupBack;

        /// <summary>HOOK (Acr.UserDialogs): the loading text on the screen, or null when nothing is loading.</summary>
        public static Func<string> Loading;
    }
}

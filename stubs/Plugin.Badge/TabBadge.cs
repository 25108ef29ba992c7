// Stand-in for Plugin.Badge (not served here): the badge text of a tab, an attached property the host's screen can read.
using Xamarin.Forms;

namespace Plugin.Badge.Abstractions
{
    public static class TabBadge
    {
        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), null);
    }
}

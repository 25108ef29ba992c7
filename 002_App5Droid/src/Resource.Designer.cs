#pragma warning disable 1591
// Resource ids made by aapt (package -m) from 002_App5Droid/Resources; file-based names keep their case.

namespace App5.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int icon = 2130837504;
            public const int smallIcon = 2130837505;
        }

        public partial class Id
        {
            public const int ad_body = 2131230731;
            public const int ad_headline = 2131230730;
            public const int post_image = 2131230729;
        }

        public partial class Layout
        {
            public const int DefaultNativeAdLayout = 2131427328;
            public const int native_list_view_row = 2131427452;
            public const int Tabbar = 2131427329;
            public const int Toolbar = 2131427330;
        }

        public partial class Style
        {
            public const int MainTheme = 2130968576;
            public const int splashscreen = 2130968577;
        }
    }
}
#pragma warning restore 1591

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

        public partial class Layout
        {
            public const int Tabbar = 2130903040;
            public const int Toolbar = 2130903041;
        }

        public partial class Style
        {
            public const int MainTheme = 2130968576;
            public const int splashscreen = 2130968577;
        }
    }
}
#pragma warning restore 1591

#pragma warning disable 1591
// Resource ids made by aapt (package -m) from 002_App5Droid/Resources; file-based names keep their case.

namespace App5.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int blocked = 2130837504;
            public const int error = 2130837505;
            public const int icon = 2130837506;
            public const int icon_ankieta = 2130837507;
            public const int icon_config = 2130837508;
            public const int icon_czas_trwania = 2130837509;
            public const int icon_dojazd = 2130837510;
            public const int icon_harmonogram = 2130837511;
            public const int icon_home = 2130837512;
            public const int icon_miejsce = 2130837513;
            public const int icon_pokaz = 2130837514;
            public const int icon_produkty = 2130837515;
            public const int icon_prowadzacy = 2130837516;
            public const int icon_punkty_3 = 2130837517;
            public const int icon_wyczysc = 2130837518;
            public const int icon_wyloguj = 2130837519;
            public const int seen = 2130837520;
            public const int sending = 2130837521;
            public const int sent = 2130837522;
            public const int shadow0240 = 2130837523;
            public const int small_clock = 2130837524;
            public const int smallIcon = 2130837525;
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

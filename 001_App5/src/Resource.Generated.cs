#pragma warning disable 1591
// Resource ids made by aapt (package -m) from 001_App5/Resources; file-based names keep their case.

namespace App5
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int ListView3 = 2131034126;
            public const int adViewmain = 2131034120;
            public const int btnbk = 2131034112;
            public const int buttonblc = 2131034118;
            public const int buttongm = 2131034116;
            public const int buttonhrd = 2131034117;
            public const int buttonout = 2131034119;
            public const int exitopened = 2131034125;
            public const int ezy = 2131034113;
            public const int hard = 2131034114;
            public const int installitop = 2131034123;
            public const int installitop2 = 2131034124;
            public const int notexit = 2131034122;
            public const int ok = 2131034115;
            public const int textView5 = 2131034121;
        }

        public partial class Layout
        {
            public const int ApplocationChild = 2130837504;
            public const int exitfrommain = 2130837505;
            public const int hardness = 2130837506;
            public const int main = 2130837507;
            public const int msnoconnections = 2130837508;
            public const int msopened = 2130837509;
            public const int RowVaccineChild = 2130837510;
        }

        public partial class Raw
        {
            public const int we = 2130903040;
        }

        public partial class String
        {
            public const int app_name = 2130968576;
            public const int app_site = 2130968589;
            public const int close = 2130968586;
            public const int easy = 2130968581;
            public const int exit = 2130968580;
            public const int hard = 2130968583;
            public const int hardness = 2130968578;
            public const int install = 2130968585;
            public const int medium = 2130968582;
            public const int more_apps = 2130968579;
            public const int ok = 2130968584;
            public const int other_app = 2130968587;
            public const int play = 2130968577;
            public const int thanks = 2130968588;
        }
    }
}
#pragma warning restore 1591

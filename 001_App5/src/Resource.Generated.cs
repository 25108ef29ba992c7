/*
 * Maps the app's Android resources to the integer ids the platform uses, with one nested class per
 * resource kind: drawables, view ids, layouts, menus, raw files and strings. Code passes these
 * constants to Android calls that take a resource id, such as setting a layout or finding a view
 * in it. The values must agree with the ids packed with the app's resources, so renaming a
 * constant without its resource leaves it pointing at nothing. Warning 1591, which reports public
 * members without XML documentation, is silenced for this file and restored after it.
 */
#pragma warning disable 1591
// Resource ids made by aapt (package -m) from 001_App5/Resources; file-based names keep their case.

namespace App5
{
    public partial class Resource
    {
        public partial class Drawable
        {
            /// <summary>
            /// Drawable ids, passed wherever an image resource id is expected.
            /// </summary>
            public const int smallicon = 2131099648;
        }

        public partial class Id
        {
            /// <summary>
            /// View ids inside layouts. FindViewById finds a view only when the layout holding it
            /// is the one currently inflated and returns null otherwise.
            /// </summary>
            public const int DcListViewChild = 2131034139;
            public const int ListView3 = 2131034126;
            public const int MenuChildCurve = 2131034182;
            public const int Menulocation = 2131034184;
            public const int Menulocation4 = 2131034181;
            public const int TextChildname = 2131034127;
            public const int adViewmain = 2131034120;
            public const int aded1 = 2131034133;
            public const int adtx12 = 2131034131;
            public const int adztvd2 = 2131034138;
            public const int adztvd3 = 2131034137;
            public const int adztvd4 = 2131034136;
            public const int btn122 = 2131034159;
            public const int btnSet1 = 2131034128;
            public const int btnSet11 = 2131034129;
            public const int btnbk = 2131034112;
            public const int btnbk7 = 2131034180;
            public const int button1 = 2131034171;
            public const int buttonblc = 2131034118;
            public const int buttongm = 2131034116;
            public const int buttonhrd = 2131034117;
            public const int buttonout = 2131034119;
            public const int editText1 = 2131034168;
            public const int editText3 = 2131034169;
            public const int editText4 = 2131034170;
            public const int editText5 = 2131034172;
            public const int exitopened = 2131034125;
            public const int ezy = 2131034113;
            public const int h3ed3 = 2131034141;
            public const int h3ed4 = 2131034142;
            public const int h3radg1 = 2131034144;
            public const int h3tx10 = 2131034140;
            public const int h3tx11 = 2131034143;
            public const int h3tx12 = 2131034151;
            public const int h4tx13 = 2131034152;
            public const int h4tx14 = 2131034153;
            public const int hard = 2131034114;
            public const int humlistView1 = 2131034156;
            public const int ibt1 = 2131034134;
            public const int installitop = 2131034123;
            public const int installitop2 = 2131034124;
            public const int listView1 = 2131034178;
            public const int notexit = 2131034122;
            public const int ok = 2131034115;
            public const int r1 = 2131034148;
            public const int r2 = 2131034149;
            public const int radioButton1 = 2131034173;
            public const int radioButton2 = 2131034174;
            public const int radioButton3 = 2131034175;
            public const int radioButton4 = 2131034176;
            public const int radioButton5 = 2131034177;
            public const int rd1 = 2131034145;
            public const int rd2 = 2131034146;
            public const int rd3 = 2131034147;
            public const int testmenu1 = 2131034183;
            public const int textChildname3 = 2131034179;
            public const int textView1 = 2131034161;
            public const int textView5 = 2131034121;
            public const int textactivity = 2131034160;
            public const int textactivity122 = 2131034157;
            public const int textactivity23 = 2131034158;
            public const int tv11 = 2131034155;
            public const int tx11 = 2131034132;
            public const int tx13 = 2131034154;
            public const int tx6 = 2131034130;
            public const int tx8 = 2131034135;
            public const int tx9 = 2131034150;
            public const int txtcolumn2row1 = 2131034163;
            public const int txtcolumn3row1 = 2131034162;
            public const int txtcolumn4row1 = 2131034164;
            public const int txtcolumn5row1 = 2131034165;
            public const int txtcolumn6row1 = 2131034167;
            public const int txtcolumn7row1 = 2131034166;
        }

        public partial class Layout
        {
            /// <summary>
            /// Layout ids, each naming one layout file to inflate or to set as an activity's
            /// content. The names keep the case of their files.
            /// </summary>
            public const int ApplocationChild = 2130837504;
            public const int DeletChild = 2130837514;
            public const int HaeedDrugUp = 2130837518;
            public const int HaeedTimeChildDrugRecord = 2130837519;
            public const int HaeedTimecs = 2130837520;
            public const int RowVaccineChild = 2130837510;
            public const int RowchildrenFor6 = 2130837525;
            public const int acHead8 = 2130837511;
            public const int add_Ddate = 2130837512;
            public const int add_drug = 2130837513;
            public const int exitfrommain = 2130837505;
            public const int h3 = 2130837515;
            public const int h4 = 2130837516;
            public const int h5 = 2130837517;
            public const int hardness = 2130837506;
            public const int humlistview1 = 2130837521;
            public const int main = 2130837507;
            public const int msnoconnections = 2130837508;
            public const int msopened = 2130837509;
            public const int rovDate = 2130837523;
            public const int rovchildhaeed = 2130837522;
            public const int rowchildpill = 2130837524;
            public const int secu2 = 2130837526;
            public const int upchild = 2130837527;
            public const int viewChildrenRecord = 2130837528;
            public const int viewVaccineChildRecord = 2130837529;
        }

        public partial class Menu
        {
            /// <summary>
            /// Menu resource ids, used to inflate a menu definition.
            /// </summary>
            public const int mainmenu4 = 2131165184;
            public const int mainmenuchild = 2131165185;
        }

        public partial class Raw
        {
            /// <summary>
            /// Raw resource id, for a file opened as an unprocessed stream rather than parsed as a
            /// resource.
            /// </summary>
            public const int we = 2130903040;
        }

        public partial class String
        {
            /// <summary>
            /// String ids; a lookup returns the text for the device's current locale when the app
            /// provides that locale, and the default text otherwise.
            /// </summary>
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

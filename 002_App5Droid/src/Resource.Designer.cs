#pragma warning disable 1591
// Resource ids made by aapt (package -m) from 002_App5Droid/Resources; file-based names keep their case.

namespace App5.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int _like = 2130837504;
            public const int _love = 2130837505;
            public const int _please = 2130837506;
            public const int _sad = 2130837507;
            public const int _sleep = 2130837508;
            public const int _smile = 2130837509;
            public const int aboutme = 2130837510;
            public const int acceptdelete = 2130837511;
            public const int accessflag = 2130837512;
            public const int acessfile = 2130837513;
            public const int actionbar_add = 2130837514;
            public const int actionbar_profile = 2130837515;
            public const int add2 = 2130837516;
            public const int add3 = 2130837517;
            public const int addpic = 2130837518;
            public const int back = 2130837519;
            public const int bar_home = 2130837520;
            public const int bar_profile = 2130837521;
            public const int bar_search = 2130837522;
            public const int bell = 2130837523;
            public const int bell2 = 2130837524;
            public const int bell3 = 2130837525;
            public const int blankmood = 2130837526;
            public const int block = 2130837527;
            public const int blocked = 2130837528;
            public const int cam = 2130837529;
            public const int chat_attach = 2130837530;
            public const int chat_block = 2130837531;
            public const int chat_delete = 2130837532;
            public const int chat_profile = 2130837533;
            public const int chat_settings = 2130837534;
            public const int chatbg = 2130837535;
            public const int check = 2130837536;
            public const int @checked = 2130837537;
            public const int clock = 2130837538;
            public const int coins = 2130837539;
            public const int coins2 = 2130837540;
            public const int comment = 2130837541;
            public const int comments = 2130837542;
            public const int conversation = 2130837543;
            public const int deactivate = 2130837544;
            public const int defaultpostpic = 2130837545;
            public const int defaultprofilepic = 2130837546;
            public const int delete = 2130837547;
            public const int deleteconvo = 2130837548;
            public const int download2 = 2130837549;
            public const int edit = 2130837550;
            public const int error = 2130837551;
            public const int flag = 2130837552;
            public const int handshake = 2130837553;
            public const int hug = 2130837554;
            public const int huged = 2130837555;
            public const int icon = 2130837556;
            public const int icon_ankieta = 2130837557;
            public const int icon_config = 2130837558;
            public const int icon_czas_trwania = 2130837559;
            public const int icon_dojazd = 2130837560;
            public const int icon_harmonogram = 2130837561;
            public const int icon_home = 2130837562;
            public const int icon_miejsce = 2130837563;
            public const int icon_pokaz = 2130837564;
            public const int icon_produkty = 2130837565;
            public const int icon_prowadzacy = 2130837566;
            public const int icon_punkty_3 = 2130837567;
            public const int icon_wyczysc = 2130837568;
            public const int icon_wyloguj = 2130837569;
            public const int inbox = 2130837570;
            public const int inboxempty = 2130837571;
            public const int incheck = 2130837572;
            public const int interact = 2130837573;
            public const int interests = 2130837574;
            public const int like = 2130837575;
            public const int liked = 2130837576;
            public const int @lock = 2130837577;
            public const int loginbg = 2130837578;
            public const int logout = 2130837579;
            public const int logowithtitle = 2130837580;
            public const int logowithtitlesmaller = 2130837581;
            public const int love = 2130837582;
            public const int mail = 2130837583;
            public const int menubar = 2130837584;
            public const int minus = 2130837585;
            public const int mute = 2130837586;
            public const int network = 2130837587;
            public const int newchats = 2130837588;
            public const int newpost_hashtag = 2130837589;
            public const int newpost_mood = 2130837590;
            public const int newpost_pic = 2130837591;
            public const int newpost_youtube = 2130837592;
            public const int newsbg = 2130837593;
            public const int next = 2130837594;
            public const int notselected = 2130837595;
            public const int option_accounts = 2130837596;
            public const int option_asl = 2130837597;
            public const int option_interests = 2130837598;
            public const int pfacebook = 2130837599;
            public const int pinstagram = 2130837600;
            public const int pkik = 2130837601;
            public const int please = 2130837602;
            public const int prev = 2130837603;
            public const int psnapchat = 2130837604;
            public const int pwhatsapp = 2130837605;
            public const int quote = 2130837606;
            public const int rate_good = 2130837607;
            public const int rate_good_selected = 2130837608;
            public const int rate_happy = 2130837609;
            public const int rate_happy_selected = 2130837610;
            public const int rate_normal = 2130837611;
            public const int rate_normal_selected = 2130837612;
            public const int rate_sad = 2130837613;
            public const int rate_sad_selected = 2130837614;
            public const int rate_verysad = 2130837615;
            public const int rate_verysad_selected = 2130837616;
            public const int rotate = 2130837617;
            public const int sad = 2130837618;
            public const int searchbyimage = 2130837619;
            public const int seen = 2130837620;
            public const int selected = 2130837621;
            public const int selectmood_good = 2130837622;
            public const int selectmood_happy = 2130837623;
            public const int selectmood_meh = 2130837624;
            public const int selectmood_sad = 2130837625;
            public const int selectmood_verysad = 2130837626;
            public const int send = 2130837627;
            public const int sending = 2130837628;
            public const int sent = 2130837629;
            public const int settings2 = 2130837630;
            public const int shadow0240 = 2130837631;
            public const int share = 2130837632;
            public const int sleep = 2130837633;
            public const int small_clock = 2130837634;
            public const int smallIcon = 2130837635;
            public const int smile = 2130837636;
            public const int smiley_angry = 2130837637;
            public const int smiley_annoyed = 2130837638;
            public const int smiley_bored = 2130837639;
            public const int smiley_calm = 2130837640;
            public const int smiley_cold = 2130837641;
            public const int smiley_confused = 2130837642;
            public const int smiley_crazy = 2130837643;
            public const int smiley_depressed = 2130837644;
            public const int smiley_down = 2130837645;
            public const int smiley_exhausted = 2130837646;
            public const int smiley_good = 2130837647;
            public const int smiley_happy = 2130837648;
            public const int smiley_hungry = 2130837649;
            public const int smiley_indescribable = 2130837650;
            public const int smiley_inpain = 2130837651;
            public const int smiley_jealous = 2130837652;
            public const int smiley_lazy = 2130837653;
            public const int smiley_lonely = 2130837654;
            public const int smiley_media = 2130837655;
            public const int smiley_missingsomeone = 2130837656;
            public const int smiley_normal = 2130837657;
            public const int smiley_nothing = 2130837658;
            public const int smiley_post = 2130837659;
            public const int smiley_sad = 2130837660;
            public const int smiley_sleepless = 2130837661;
            public const int smiley_sleepy = 2130837662;
            public const int smiley_stressed = 2130837663;
            public const int smiley_tired = 2130837664;
            public const int smiley_verysad = 2130837665;
            public const int smiley_wanttocuddle = 2130837666;
            public const int smiley_worried = 2130837667;
            public const int star = 2130837668;
            public const int star1 = 2130837669;
            public const int star2 = 2130837670;
            public const int swipeleft = 2130837671;
            public const int tab_mood = 2130837672;
            public const int tab_post = 2130837673;
            public const int tips_small = 2130837674;
            public const int toppost = 2130837675;
            public const int trophy = 2130837676;
            public const int unsend = 2130837677;
            public const int uploadphoto = 2130837678;
            public const int user = 2130837679;
            public const int utube = 2130837680;
            public const int viewprofile = 2130837681;
            public const int watch = 2130837682;
            public const int wrong = 2130837683;
            public const int youtube = 2130837684;
            public const int youtubedefault = 2130837685;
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

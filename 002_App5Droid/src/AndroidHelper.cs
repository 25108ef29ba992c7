/*
 * Loads three typefaces from the app's assets and shares them through a lazily created singleton,
 * so renderers reuse the same Typeface objects instead of reading the font files again. The class
 * is also registered with the DependencyService, which creates its own instance through the public
 * constructor.
 */
using Android.Content.Res;
using Android.Graphics;
using App5.Services;

[assembly: Xamarin.Forms.Dependency(typeof(App5.Droid.AndroidHelper))]
namespace App5.Droid
{
    public class AndroidHelper
    {
        private static AndroidHelper _instance;
        public static AndroidHelper Instance
        {
            get
            {
                return _instance ?? (_instance = new AndroidHelper());
            }
        }
        public AndroidHelper()
        {
            PostTitleFont = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "dmsansbold.ttf");
            LightTitleFont = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "Montserrat-Medium.ttf");
            PostNormalFont = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "DMSans-Regular.ttf");
        }
        public Typeface PostTitleFont;
        public Typeface LightTitleFont;
        public Typeface PostNormalFont;
    }
}

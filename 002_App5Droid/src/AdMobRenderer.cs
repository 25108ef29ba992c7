/*
 * Renders the shared AdMob control as a native smart-banner AdView. The banner request is loaded
 * once, when the renderer first gets an element, and the Forms element is sized to the banner
 * height the screen calls for. GetSmartBannerDpHeight converts the screen height from pixels to dp
 * and maps it to one of three banner heights. MyAdListener is attached to the view and passes each
 * event to the base listener unchanged.
 */
using System;
using Android.Content;
using Android.Gms.Ads;
using App5.CustomControls;
using App5.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdMob), typeof(AdMobRenderer))]
namespace App5.Droid
{
    public class AdMobRenderer : ViewRenderer
    {
        public AdMobRenderer(Context context) : base(context)
        {
        }
        private int GetSmartBannerDpHeight()
        {
            try
            {
                // Dividing pixels by density gives dp. For example, 1920 px at density 3.0 gives
                // 640 dp, which falls in the 50 dp band.
                var dpHeight = (float)Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density;

                if (dpHeight <= 400)

                    //Smart Banners have a height = 32 on a device with height <= 400
                    return 32;

                if (dpHeight <= 720)

                    //Smart Banners have a height = 50 on a device with 400 < height <= 720
                    return 50;

                //Smart Banners have a height = 90 on a device with height > 720
                return 90;
            }
            catch (Exception e)
            {
                // Any failure reading the display metrics falls back to the tallest band.
                return 90;
            }
        }
        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            try
            {
                base.OnElementChanged(e);
                // Control is null only before the native view is set, so a renderer reused for a
                // later element neither creates a second AdView nor reloads.
                if (Control == null) // perform initial setup
                {
                    var _adView = new AdView(Context)
                    {
                        AdSize = AdSize.SmartBanner,
                        AdUnitId = "ADMOB_BANNER_UNIT_ID",
                    };
                    var requestbuilder = new AdRequest.Builder();
                    _adView.LoadAd(requestbuilder.Build());
                    // The Forms element gets the dp height from GetSmartBannerDpHeight, so the
                    // Forms layout reserves space matching the banner band.
                    e.NewElement.HeightRequest = (double)GetSmartBannerDpHeight();

                    _adView.AdListener = new MyAdListener();

                    SetNativeControl(_adView);
                }

            }
            catch (Exception exceptionad)
            {
            }
        }
    }
    /// <summary>
    /// Each override only calls the base implementation, so attaching this listener changes no ad
    /// behaviour.
    /// </summary>
    class MyAdListener : AdListener
    {

        public MyAdListener()
        {
        }

        public override void OnAdClicked()
        {
            base.OnAdClicked();
        }

        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
        }

        public override void OnAdClosed()
        {
            base.OnAdClosed();
        }

        public override void OnAdLeftApplication()
        {
            base.OnAdLeftApplication();
        }
        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
        }

        public override void OnAdOpened()
        {
            base.OnAdOpened();
        }
    }
}

using Android.Gms.Ads.Formats;
using Android.Widget;

namespace App5.Droid.AdsRenderers
{
    public partial class NativeAdViewRenderer
    {
        /// <summary>
        /// Puts the ad's headline and body into DefaultNativeAdLayout and registers the ad with
        /// its view, which then tracks impressions and clicks.
        /// </summary>
        void populateUnifiedNativeAdView(UnifiedNativeAd nativeAd, UnifiedNativeAdView adView)
        {
            adView.HeadlineView = adView.FindViewById<TextView>(Resource.Id.ad_headline);
            adView.BodyView = adView.FindViewById<TextView>(Resource.Id.ad_body);
            ((TextView)adView.HeadlineView).Text = nativeAd.Headline;
            ((TextView)adView.BodyView).Text = nativeAd.Body;
            adView.SetNativeAd(nativeAd);
        }
    }
}

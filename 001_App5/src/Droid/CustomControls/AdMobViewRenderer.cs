/*
 * Supplies the Android native view for the shared AdMobView control. On every element change,
 * including one where the new element is null, it builds a smart-banner AdView that fills its
 * parent, requests an ad for it and installs it as the native control.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Ads;
using App5.Droid.CustomControls;
using App5.CustomControls;

[assembly: Xamarin.Forms.ExportRenderer(typeof(AdMobView), typeof(AdMobViewRenderer))]
namespace App5.Droid.CustomControls
{
    public class AdMobViewRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<AdMobView, AdView>
    {
        public AdMobViewRenderer(Context context) : base(context)
        {
            
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<AdMobView> e)
        {
            base.OnElementChanged(e);

            // A fresh AdView is built on every call, whatever e.OldElement and e.NewElement are,
            // and SetNativeControl swaps it in as the renderer's control.
            AdView ad = new AdView(Context);
            ad.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            ad.SetAdSize(AdSize.SmartBanner);
            ad.AdUnitId = "YOUR_AD_UNIT_ID";
            AdRequest request = new AdRequest.Builder().Build();
            ad.LoadAd(request);

            SetNativeControl(ad);
        }
    }
}

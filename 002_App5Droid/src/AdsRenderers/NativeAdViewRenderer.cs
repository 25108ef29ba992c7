/*
 * Renders the shared NativeAdView element on Android. It requests one unified native ad through
 * AdLoader and, once the ad arrives, shows an inflated ad layout as the native control.
 * OnElementChanged starts the request only while no native control exists. The listener class
 * turns the loader's callback into an event, and the renderer's handler inflates
 * DefaultNativeAdLayout, passes it to populateUnifiedNativeAdView, then sets it as Control.
 */
using System;
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.Formats;
using Android.Views;
using Android.Widget;
using App5.Droid.AdsRenderers;
using App5.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NativeAdView), typeof(NativeAdViewRenderer))]
namespace App5.Droid.AdsRenderers
{ 
    public partial class NativeAdViewRenderer: ViewRenderer
    {
        private const string ADMOB_NATIVE_AD_ID = "ca-app-pub-0000000000000000/0000000000";

        public NativeAdViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            // Control stays null until an ad has loaded and SetNativeControl has run, so the
            // request is made only before that point.
            if(Control == null)
            {
                AdLoader.Builder builder = new AdLoader.Builder(this.Context, ADMOB_NATIVE_AD_ID);
                var listener = new UnifiedNativeAdLoadedListener();
                listener.OnNativeAdLoaded += (object s, UnifiedNativeAd ad) => {
                    try
                    {
                        UnifiedNativeAdView unifiedNativeAdView = new UnifiedNativeAdView(this.Context);
                        // With a non-null root and no attach flag, Inflate attaches the layout to
                        // unifiedNativeAdView and returns that root, which is why the cast to
                        // UnifiedNativeAdView holds.
                        UnifiedNativeAdView adView = (UnifiedNativeAdView)((LayoutInflater)this.Context.GetSystemService("layout_inflater"))
                                          .Inflate(Resource.Layout.DefaultNativeAdLayout, unifiedNativeAdView);
                        populateUnifiedNativeAdView(ad, adView);
                        this.SetNativeControl(adView);
                    }
                    catch(Exception)
                    {

                    }
                };
                builder.ForUnifiedNativeAd(listener);
                AdRequest.Builder adRequest = new AdRequest.Builder();
                AdLoader adLoader = builder.Build();
                adLoader.LoadAd(adRequest.Build());
            }

        }

        void builder_OnNativeAdLoaded(object s, UnifiedNativeAd ad)
        {
            try
            {
                UnifiedNativeAdView unifiedNativeAdView = new UnifiedNativeAdView(this.Context);
                UnifiedNativeAdView adView = (UnifiedNativeAdView)((LayoutInflater)this.Context.GetSystemService("layout_inflater"))
                                  .Inflate(Resource.Layout.DefaultNativeAdLayout, unifiedNativeAdView);
                populateUnifiedNativeAdView(ad, adView);
                this.SetNativeControl(adView);
            }
            catch (Exception)
            {

            }
        }
    }
    public class UnifiedNativeAdLoadedListener : AdListener, UnifiedNativeAd.IOnUnifiedNativeAdLoadedListener
    {
        public void OnUnifiedNativeAdLoaded(UnifiedNativeAd ad)
        {
            // When no handler is attached, the null-conditional call makes the loaded ad go
            // unused.
            OnNativeAdLoaded?.Invoke(this, ad);
        }

        /// <summary>
        /// This is a settable delegate property rather than an event, so += reads it, combines the
        /// handler and writes the result back.
        /// </summary>
        public EventHandler<UnifiedNativeAd> OnNativeAdLoaded { get; set; }
    }
}

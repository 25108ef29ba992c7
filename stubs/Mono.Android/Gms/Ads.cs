// Stand-in for Google Mobile Ads (Android.Gms.Ads): no ad is ever served here; each load reports "no fill" to its listener.
using Android.App;
using Android.Content;
using Android.Gms.Ads.Rewarded;
using Android.Host;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        public const int ErrorCodeNoFill = 3;

        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize : Java.Lang.Object
    {
        public static AdSize SmartBanner { get; } = new AdSize();
    }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClicked()
        {
        }

        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdLeftApplication()
        {
        }

        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdOpened()
        {
        }
    }

    /// <summary>A banner that stays empty.</summary>
    public class AdView : ViewGroup
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public void SetAdSize(AdSize adSize) => AdSize = adSize;

        public void LoadAd(AdRequest request) => MainLoop.Post(() => AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill));
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public bool IsLoaded => false;

        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request) => MainLoop.Post(() => AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill));

        public void Show()
        {
        }
    }

    public class AdLoader : Java.Lang.Object
    {
        public void LoadAd(AdRequest request)
        {
        }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context, string adUnitId)
            {
            }

            public Builder ForUnifiedNativeAd(Formats.UnifiedNativeAd.IOnUnifiedNativeAdLoadedListener listener) => this;

            public AdLoader Build() => new AdLoader();
        }
    }
}

namespace Android.Gms.Ads.Formats
{
    public class UnifiedNativeAd : Java.Lang.Object
    {
        public string Headline { get; }

        public string Body { get; }

        public interface IOnUnifiedNativeAdLoadedListener
        {
            void OnUnifiedNativeAdLoaded(UnifiedNativeAd ad);
        }
    }

    public class UnifiedNativeAdView : ViewGroup
    {
        public UnifiedNativeAdView(Context context) : base(context)
        {
        }

        public View HeadlineView { get; set; }

        public View BodyView { get; set; }

        /// <summary>No ad is served here, so there is no impression or click to track.</summary>
        public void SetNativeAd(UnifiedNativeAd ad)
        {
        }
    }
}

namespace Android.Gms.Ads.Rewarded
{
    public interface IRewardItem
    {
        int Amount { get; }
    }

    public class RewardedAd : Java.Lang.Object
    {
        public RewardedAd(Context context, string adUnitId)
        {
        }

        public bool IsLoaded => false;

        public void LoadAd(AdRequest request, RewardedAdLoadCallback callback) => MainLoop.Post(() => callback.OnRewardedAdFailedToLoad(AdRequest.ErrorCodeNoFill));

        public void Show(Activity activity, RewardedAdCallback callback) => callback.OnRewardedAdFailedToShow(0);
    }

    public class RewardedAdLoadCallback : Java.Lang.Object
    {
        public virtual void OnRewardedAdLoaded()
        {
        }

        public virtual void OnRewardedAdFailedToLoad(int errorCode)
        {
        }
    }

    public class RewardedAdCallback : Java.Lang.Object
    {
        public virtual void OnRewardedAdOpened()
        {
        }

        public virtual void OnRewardedAdClosed()
        {
        }

        public virtual void OnUserEarnedReward(IRewardItem reward)
        {
        }

        public virtual void OnRewardedAdFailedToShow(int errorCode)
        {
        }
    }
}

// Stand-in for Google Mobile Ads (Android.Gms.Ads): banners and native ads never fill; interstitials and rewarded ads load, show and close as test ads do.
using System;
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

    static class Ad
    {
        /// <summary>How long a shown ad stays open.</summary>
        public static readonly TimeSpan ShowTime = TimeSpan.FromMilliseconds(200);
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

        /// <summary>
        /// Setting a size again simply replaces it, while Android's AdView throws
        /// IllegalStateException when the size is set a second time.
        /// </summary>
        public void SetAdSize(AdSize adSize) => AdSize = adSize;

        /// <summary>
        /// Fails with no fill even when no size or unit id is set, where Android throws
        /// IllegalStateException before loading.
        /// </summary>
        public void LoadAd(AdRequest request) => MainLoop.Post(() => AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill));
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public bool IsLoaded { get; private set; }

        public AdListener AdListener { get; set; }

        /// <summary>
        /// Loads even with no ad unit id set, where Android throws IllegalStateException.
        /// </summary>
        public void LoadAd(AdRequest request) => MainLoop.Post(() =>
        {
            IsLoaded = true;
            AdListener?.OnAdLoaded();
        });

        /// <summary>Opens the ad; it closes a moment later, as when the user closes a test ad.</summary>
        public void Show()
        {
            if (!IsLoaded)
                return;
            IsLoaded = false;
            MainLoop.Post(() => AdListener?.OnAdOpened());
            MainLoop.Post(() => AdListener?.OnAdClosed(), Ad.ShowTime);
        }
    }

    public class AdLoader : Java.Lang.Object
    {
        /// <summary>
        /// Nothing is called back at all: no native ad loads and, since no listener is taken, no
        /// failure is reported either.
        /// </summary>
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

    /// <summary>The reward of the test ad: 10 coins.</summary>
    class RewardItem : Java.Lang.Object, IRewardItem
    {
        public int Amount => 10;
    }

    public class RewardedAd : Java.Lang.Object
    {
        public RewardedAd(Context context, string adUnitId)
        {
        }

        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request, RewardedAdLoadCallback callback) => MainLoop.Post(() =>
        {
            IsLoaded = true;
            callback.OnRewardedAdLoaded();
        });

        /// <summary>Opens the ad, which plays to its end and earns the reward; it closes a moment later.</summary>
        public void Show(Activity activity, RewardedAdCallback callback)
        {
            if (!IsLoaded)
            {
                callback.OnRewardedAdFailedToShow(0);
                return;
            }
            IsLoaded = false;
            MainLoop.Post(() =>
            {
                callback.OnRewardedAdOpened();
                callback.OnUserEarnedReward(new RewardItem());
            });
            MainLoop.Post(callback.OnRewardedAdClosed, Ads.Ad.ShowTime);
        }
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

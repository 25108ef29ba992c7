/*
 * Builds and loads rewarded ads and holds the callbacks that drive the rewarded flow. They share
 * state through MainActivity.Instance's CurrentRewardedAd, RewardedAdIsLoading and
 * RewardedAdOpenWhenFinishLoading. CustomBuild loads with a callback that shows the ad as soon as
 * it loads; CustomInitiate preloads and shows only if a show was requested meanwhile. Outcomes
 * reach the Forms layer as a "RewardPoints" message on App: "1" after a reward, "-1" when closed
 * without one, "0" when a load fails or the ad cannot be shown. After each close, a new ad is
 * preloaded through App.NativeAdsManager.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.Rewarded;
using App5.Code;
using App5.CustomControls;
using App5.Droid;
using App5.ViewModelOperations;
using System;
using Xamarin.Forms;

namespace App5.Droid
{
    public static class RewardedAdWrapper
    {
        public static RewardedAd ConstructFullPageAdd(Context con, string UnitID)
        {
            return new RewardedAd(con, UnitID);
        }

        public static RewardedAd CustomBuild(this RewardedAd ad)
        {
            var Build = new AdRequest.Builder();

            // The load callback is what separates the two loads: this one shows the ad on success
            // and always reports "0" on failure.
            ad.LoadAd(Build.Build(), new CustomRewardedAdLoadCallback());

            return ad;
        }
        public static RewardedAd CustomInitiate(this RewardedAd ad)
        {
            var Build = new AdRequest.Builder();

            ad.LoadAd(Build.Build(), new CustomRewardedAdLoadCallbackWithoutShow());

            return ad;
        }
    }
    public class CustomRewardedAdLoadCallback : RewardedAdLoadCallback
    {
        public override void OnRewardedAdLoaded()
        {
            // Shows the ad stored in MainActivity.CurrentRewardedAd; ShowRewardedAd stores the new
            // ad there before calling CustomBuild, so this is the ad that just loaded.
            if (MainActivity.Instance.CurrentRewardedAd != null && MainActivity.Instance.CurrentRewardedAd.IsLoaded)
            {
                MainActivity.Instance.CurrentRewardedAd.Show(MainActivity.Instance, new CustomRewardedAdCallback());
            }
        }
        public override void OnRewardedAdFailedToLoad(int p0)
        {
            MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "RewardPoints", "0");
        }
    }
    public class CustomRewardedAdLoadCallbackWithoutShow : RewardedAdLoadCallback
    {
        public override void OnRewardedAdLoaded()
        {
            // Cleared on success so the next ShowRewardedAd sees a loaded ad and takes its
            // show-now branch.
            MainActivity.Instance.RewardedAdIsLoading = false;
            if (MainActivity.Instance.RewardedAdOpenWhenFinishLoading)
            {
                if (MainActivity.Instance.CurrentRewardedAd != null && MainActivity.Instance.CurrentRewardedAd.IsLoaded)
                {
                    MainActivity.Instance.CurrentRewardedAd.Show(MainActivity.Instance, new CustomRewardedAdCallback());
                }
            }
        }
        public override void OnRewardedAdFailedToLoad(int p0)
        {
            MainActivity.Instance.RewardedAdIsLoading = false;
            // Failure is reported only if the user asked for the ad while it was loading. A silent
            // preload failure sends nothing, and the next ShowRewardedAd, finding no loaded ad and
            // no load running, starts a fresh load.
            if (MainActivity.Instance.RewardedAdOpenWhenFinishLoading)
            {
                MainActivity.Instance.RewardedAdOpenWhenFinishLoading = false;
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "RewardPoints", "0");
            }
        }
    }
    public class CustomRewardedAdCallback : RewardedAdCallback
    {
        /// <summary>
        /// Each show gets a new callback, so the flag starts false. OnUserEarnedReward sets it, and
        /// OnRewardedAdClosed reads it to choose between "1" and "-1".
        /// </summary>
        private bool isRewarded = false;
        public override void OnRewardedAdOpened()
        {
            isRewarded = false;
            base.OnRewardedAdOpened();
        }
        public override void OnRewardedAdClosed()
        {
            // Runs on the main thread and resets both flags before reporting. OnUserEarnedReward
            // sets isRewarded inside its own main-thread action, so this check sees it only when
            // that action was queued before this one.
            Device.BeginInvokeOnMainThread(async () =>
            {
                MainActivity.Instance.RewardedAdIsLoading = false;
                MainActivity.Instance.RewardedAdOpenWhenFinishLoading = false;
                if (isRewarded)
                    MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "RewardPoints", "1");
                else
                    MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "RewardPoints", "-1");
                // Preloading right after a close keeps an ad ready for the next ShowRewardedAd.
                App.NativeAdsManager.InitiateRewardedAd();
            });
        }
        public override void OnUserEarnedReward(IRewardItem p0)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                isRewarded = true;
                // Credits the reward amount to App.CurrentUserId on the server; for example, an
                // Amount of 10 for user 42 builds the query userid=42&amount=10. isRewarded is set
                // before the request, so the close message does not depend on the request's
                // result.
                var tmp = await LanberaApiClient.Instance.GetRequest<bool>(string.Format("users/AddPointsToUser?userid={0}&amount={1}", App.CurrentUserId, p0.Amount), false);
            });
        }
        public override void OnRewardedAdFailedToShow(int p0)
        {
            // A show failure reports "0", the same code as a failed load, and leaves the loading
            // flags unchanged.
            isRewarded = false;
            MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "RewardPoints", "0");
        }
    }
}

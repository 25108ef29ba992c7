/*
 * Android side of the shared ad service, registered with the Xamarin.Forms DependencyService. It
 * handles an interstitial that shows as soon as it loads, and a rewarded ad whose load and show
 * state lives on MainActivity.Instance. InitiateRewardedAd preloads the rewarded ad.
 * ShowRewardedAd then shows that ad, starts a new load that shows on completion, or flags a
 * pending load to show when it finishes. The callbacks in RewardedAdWrapper read and clear the
 * same MainActivity flags.
 */
using System;
using Android.Gms.Ads;
using Android.Gms.Ads.Rewarded;
using App5.Code;
using App5.CustomControls;
using App5.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(AdInterstitial_Droid))]
namespace App5.Droid
{
    public class AdInterstitial_Droid : IAdInterstitial
    {
        public AdInterstitial_Droid()
        {
        }

        public void ShowFullPageAd()
        {
            var FinalAd = AdWrapper.ConstructFullPageAdd(Android.App.Application.Context, "ADMOB_INTERSTITIAL_UNIT_ID");
            var listener = new FullAdListener();
            // The ad is shown only after the listener raises AdLoaded and IsLoaded confirms it, so
            // ShowFullPageAd returns before anything appears on screen.
            listener.AdLoaded += () => {
                if (FinalAd.IsLoaded)
                {
                    FinalAd.Show();
                }
            };
            // The listener is attached before CustomBuild starts the load, so the load result has
            // a handler waiting for it.
            FinalAd.AdListener = listener;
            FinalAd.CustomBuild();
        }

        public void ShowRewardedAd()
        {
            try
            {
                // There are three cases. A loaded ad is shown at once. With no load running, a
                // fresh ad is built and loaded with a callback that shows it on success. With a
                // load already running, the flag asks CustomRewardedAdLoadCallbackWithoutShow to
                // show the ad when that load completes.
                if (MainActivity.Instance.CurrentRewardedAd != null && MainActivity.Instance.CurrentRewardedAd.IsLoaded)
                {
                    // Cleared so that a preload finishing later does not try to show the ad a
                    // second time.
                    MainActivity.Instance.RewardedAdOpenWhenFinishLoading = false;
                    MainActivity.Instance.CurrentRewardedAd.Show(MainActivity.Instance, new CustomRewardedAdCallback());
                }
                else if (!MainActivity.Instance.RewardedAdIsLoading)
                {
                    // CustomBuild loads with CustomRewardedAdLoadCallback, which shows the ad as
                    // soon as it loads instead of consulting the loading flags.
                    MainActivity.Instance.CurrentRewardedAd = RewardedAdWrapper.ConstructFullPageAdd(Android.App.Application.Context, "ADMOB_REWARDED_UNIT_ID");
                    MainActivity.Instance.CurrentRewardedAd.CustomBuild();
                }
                else
                {
                    MainActivity.Instance.RewardedAdOpenWhenFinishLoading = true;
                }
            }
            catch (Exception e)
            {

            }
        }
        public void InitiateRewardedAd()
        {
            if (!MainActivity.Instance.RewardedAdIsLoading)
            {
                // Set before the load begins so that repeat calls during the load do nothing.
                // CustomRewardedAdLoadCallbackWithoutShow resets it on success or failure, and
                // CustomRewardedAdCallback resets it when the ad closes.
                MainActivity.Instance.RewardedAdIsLoading = true;
                MainActivity.Instance.CurrentRewardedAd = RewardedAdWrapper.ConstructFullPageAdd(Android.App.Application.Context, "ADMOB_REWARDED_UNIT_ID");
                MainActivity.Instance.CurrentRewardedAd.CustomInitiate();
            }
        }
    }
}

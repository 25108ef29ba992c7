/*
 * Turns the ad SDK's AdListener callbacks into C# events, so shared code can react when a
 * full-page ad loads, opens or closes. Each override raises its event only if it has subscribers,
 * then runs the base callback.
 */
using Android.Content;
using Android.Gms.Ads;
using Application = Android.App.Application;
using Android.Gms.Ads.Rewarded;
using App5.Code;
using App5.Droid;
using Xamarin.Forms;
using App5;
namespace App5.Droid
{
    public class FullAdListener : AdListener
    {
        public delegate void AdClosedEvent();
        public delegate void AdLoadedEvent();
        public delegate void AdOpenedEvent();

        public event AdLoadedEvent AdLoaded;
        public event AdClosedEvent AdClosed;
        public event AdOpenedEvent AdOpened;

        public override void OnAdLoaded()
        {
            // Invoking an event with no subscribers would throw a NullReferenceException, hence
            // the check.
            if (AdLoaded != null)
            {
                AdLoaded();
            }
            base.OnAdLoaded();
        }

        public override void OnAdClosed()
        {
            if (AdClosed != null)
            {
                AdClosed();
            }
            base.OnAdClosed();
        }

        public override void OnAdOpened()
        {
            if (AdOpened != null)
            {
                AdOpened();
            }
            base.OnAdOpened();
        }
    }
}

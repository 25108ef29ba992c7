/*
 * Turns AdMob listener callbacks for load, close and open into C# events. Each event is raised
 * only when a handler is attached, and the base implementation runs afterwards. Every other
 * callback keeps the base behaviour.
 */
using Android.Gms.Ads;

namespace App5.Droid
{
    public class RewardedAdListener : AdListener
    {
        public delegate void AdLoadedEvent();
        public delegate void AdClosedEvent();
        public delegate void AdOpenedEvent();


        public event AdLoadedEvent AdLoaded;
        public event AdClosedEvent AdClosed;
        public event AdOpenedEvent AdOpened;
        public override void OnAdLoaded()
        {
            // Handlers run before the base call, so subscribers react before any base handling of
            // the same callback.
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

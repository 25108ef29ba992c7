/*
 * Creates interstitial ads for one ad unit and starts loading them. The extension method returns
 * the same ad, so construction and loading chain in one expression.
 */
using Android.Gms.Ads;


using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Content.Res;

using System.Runtime.CompilerServices;
using Xamarin.Forms;
using App5.Droid;

namespace App5.Droid
{
    public static class AdWrapper
    {
        public static InterstitialAd ConstructFullPageAdd(Context con, string UnitID)
        {
            return new InterstitialAd(con) { AdUnitId = UnitID };
        }

        public static InterstitialAd CustomBuild(this InterstitialAd ad)
        {
            AdRequest.Builder builder = new AdRequest.Builder();
            // Loading runs asynchronously. Its outcome reaches whatever AdListener is set on the
            // ad, such as FullAdListener.
            ad.LoadAd(builder.Build());
            return ad;
        }
    }
}

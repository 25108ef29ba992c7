/*
 * Base page that hides the navigation bar and status bar and ignores the iOS safe area. It also
 * offers a helper that fades a list of views to full opacity one after another.
 */
using Xamarin.Forms;
using iOSSpecific = Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace App5.Views
{
    public class BaseView : ContentPage
    {
        public BaseView()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            iOSSpecific.Page.SetUseSafeArea(this, false);
            iOSSpecific.Page.SetPrefersStatusBarHidden(this, iOSSpecific.StatusBarHiddenMode.True);
        }

        public void StartAnimation(View[] views)
        {
            uint rate = 16;
            uint length = 1500;

            double interval = 0.1; 
            double adder = 0.0; 
            if (adder > 1.0 || interval > 1.0) return; 

            Animation animations = new Animation();
            foreach (View v in views)
            { 
                // Each view gets the next tenth of the 1500 ms run: the first fades from its
                // current opacity over 0.0–0.1 (0–150 ms), the second over 0.1–0.2, and so on.
                animations.Add(adder, interval,
                   new Animation(value => { v.Opacity = value; },
                             v.Opacity, 
                              1.0));
                interval += 0.1; 
                adder += 0.1;
            }
            animations.Commit(this, "StartAnim", rate, length); 
        }

    }
}

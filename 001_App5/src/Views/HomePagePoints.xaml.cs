/*
 * Swaps a loading indicator and an earn label around a rewarded ad. Tapping the earn area hides
 * the label, shows the indicator and asks the app's ads manager to show a rewarded ad. A
 * "RewardPoints" message sent from App then reverses that swap. A separate tap navigates the shell
 * to the "Points" route.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePagePoints : ContentView
    {
        public HomePagePoints()
        {
            try
            {
                InitializeComponent();                
                // The subscription is keyed on this view instance. Only the payloads "1" and "2"
                // restore the label, so any other string leaves the indicator showing.
                MessagingCenter.Subscribe<App, String>(this, "RewardPoints", (arg1, result) =>
                {
                    if (result == "1" || result=="2")
                    {
                        IndLoading.IsVisible = false;
                        LblEarn.IsVisible = true;
                    }                    
                });        

            }
            catch(Exception ex)
            {

            }
          
        }

        private void AddPoints(string amout)
        {
        }

        private void GestPoints_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () => {
                await Shell.Current.GoToAsync("Points");                  
            });            
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The visibility changes and the ad request run together on the main thread, so the
            // indicator is already visible when the ad starts.
            Device.BeginInvokeOnMainThread(()=> { 
                IndLoading.IsVisible = true;
                LblEarn.IsVisible = false;
                App.NativeAdsManager.ShowRewardedAd();
            });
        }
    }
}

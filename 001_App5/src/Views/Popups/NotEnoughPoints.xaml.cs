/*
 * Shows a popup that offers either returning home or watching a rewarded video ad. Only the
 * constructor taking a url listens for the "RewardPoints" message; a result of "1" closes the
 * popup and routes Shell to that url, and any other result shows an error. Leaving the page
 * removes the listener.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotEnoughPoints : PopupPage
    {
        private bool _isclosing = false;

        public NotEnoughPoints()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The url is captured by the message handler and used as the Shell route only after a
        /// successful reward.
        /// </summary>
        public NotEnoughPoints(string  url)
        {
            InitializeComponent();

            //------Reward Points From Video Watched-----------------------

            MessagingCenter.Subscribe<App, string>(this, "RewardPoints", async (sender, result) =>
            {
                
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Any result other than "1", null included, is treated as a failure.
                    if (result == "1")
                    {
                        // If the popup stack is already empty, a "1" result does nothing: no pop
                        // and no navigation.
                        if(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                        {
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);

                            await Xamarin.Forms.Shell.Current.GoToAsync(url);
                        }

                        
                    }
                    else
                    {
                        // LytOptions stays hidden from the watch-video click, so only the error
                        // text remains.
                        LytLoading.IsVisible = false;
                        LblStatus.Text = "Error! Please try again after awhile";
                    }

                });

            });
        }

        public async Task ClosePage()
        {
            try
            {
                // Popping only when something is on the stack, and swallowing any exception, lets
                // this be called repeatedly.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch { }

        }

        private void BtnOpenPosts_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                ((AppShell)Shell.Current).MoveToHome();

                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            });
        }

        private void BtnWatchVideo_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Options are hidden before the ad starts so the user cannot start it twice.
                LytOptions.IsVisible = false;
                LblStatus.Text = "Loading Video...";

                LytLoading.IsVisible = true;

                // The ad's outcome arrives later through the "RewardPoints" message handled in the
                // constructor.
                App.NativeAdsManager.ShowRewardedAd();
            });
        }

        protected override void OnDisappearing()
        {
            // Without this, a later message could act on a popup that is no longer shown.
            MessagingCenter.Unsubscribe<App, string>(this, "RewardPoints");
        }
    }
}

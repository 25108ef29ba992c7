/*
 * A popup offering a rewarded ad: tapping the watch image hides the options, shows a loading state
 * and asks the app's ad manager to show the ad. The parameterless constructor subscribes to App's
 * "RewardPoints" message; a result of "1" pops the top popup and raises VideoWatched with true,
 * and any other result shows an error. The subscription is removed when the page disappears.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WatchAVideo : PopupPage
    {
        /// <summary>
        /// Raised only with true, and only after a "1" result has popped a popup.
        /// </summary>
        public delegate void videoWatched(bool isWatched);
        public event videoWatched VideoWatched;

        private bool _isclosing;

        public WatchAVideo()
        {
            InitializeComponent();

            // The subscriber is this instance, so OnDisappearing can remove exactly this
            // subscription; the null source accepts messages from any App.
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(this, "RewardPoints", async (arg1, result) =>
            {
                // The message may arrive off the UI thread, so label and layout changes are
                // marshalled to it.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (result == "1")
                    {
                        // If the popup stack is already empty, nothing is popped and VideoWatched
                        // is not raised.
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                            VideoWatched?.Invoke(true);
                        }
                    }
                    else
                    {
                        LytLoading.IsVisible = false;
                        LblStatus.Text = "Error! Please try again after awhile";
                    }
                });
            }, null);
        }

        /// <summary>
        /// Builds the layout without subscribing, so reward results never reach an instance created
        /// this way.
        /// </summary>
        public WatchAVideo(string url)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pops whatever popup is on top, if any; an exception thrown while popping is caught and
        /// ignored.
        /// </summary>
        public async Task ClosePage()
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch
            {
                
            }
        }

        private void BtnOpenPosts_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                ((AppShell)Shell.Current).MoveToHome();

                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
            });
        }

        /// <summary>
        /// After this runs, a later "RewardPoints" message no longer reaches this page.
        /// </summary>
        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<App, string>(this, "RewardPoints");
        }

        /// <summary>
        /// The loading state stays until a "RewardPoints" message either closes the popup or
        /// replaces the text with an error.
        /// </summary>
        private void ImgWatch_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                LytOptions.IsVisible = false;
                LblStatus.Text = "Loading Video...";
                LytLoading.IsVisible = true;
                App.NativeAdsManager.ShowRewardedAd();
            });
        }
    }
}

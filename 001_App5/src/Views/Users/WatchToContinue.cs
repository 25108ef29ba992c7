using Xamarin.Forms;

namespace App5.Views.Users
{
    /// <summary>
    /// Offers a rewarded video in place of the points a step costs; VideoIsWatched(true) tells
    /// the page to go on. Active between Initiate and Deactivate.
    /// </summary>
    public class WatchToContinue : ContentView
    {
        public delegate void VideoWatched(bool watched);
        public event VideoWatched VideoIsWatched;

        readonly Label _lblStatus = new Label { HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.Gray };
        readonly Button _btnWatch = new Button { Text = "Watch a video", TextColor = Color.White, BackgroundColor = Color.FromHex("#2450FF"), CornerRadius = 10 };

        public WatchToContinue()
        {
            _btnWatch.Clicked += (s, e) =>
            {
                _btnWatch.IsVisible = false;
                _lblStatus.Text = "Loading Video...";
                // The outcome arrives later through "RewardPoints".
                App.NativeAdsManager.ShowRewardedAd();
            };
            Content = new StackLayout { Children = { _lblStatus, _btnWatch } };
        }

        public void Initiate()
        {
            _lblStatus.Text = "You don't have enough points. Watch a video to continue.";
            _btnWatch.IsVisible = true;
            MessagingCenter.Unsubscribe<App, string>(this, "RewardPoints");
            // "1" the video was watched to the end, "0" or "-1" it failed or was cut short.
            MessagingCenter.Subscribe<App, string>(this, "RewardPoints", (sender, result) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (result == "1")
                    {
                        VideoIsWatched?.Invoke(true);
                    }
                    else if (result == "0" || result == "-1")
                    {
                        _lblStatus.Text = "Error! Please try again after awhile";
                        _btnWatch.IsVisible = true;
                    }
                });
            });
        }

        public void Deactivate()
        {
            MessagingCenter.Unsubscribe<App, string>(this, "RewardPoints");
        }
    }
}

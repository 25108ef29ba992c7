/*
 * Shows a header bar that switches between back and menu icons, plays badge animations for
 * feedback and message notifications, and shows the user's point total. The constructor subscribes
 * to three MessagingCenter messages: "PikoMiko" starts the feedback animation, "Salkipito" starts
 * the message animation, and "RewardPoints" reloads points. Assigning BindingContext triggers
 * OnBindingContextChanged, which loads points and the local notification count. Point loading is
 * split in two: LoadPoints fetches the total into newPoints and starts AnimPoints, and
 * AnimPoints_OnFinishedAnimation later writes it to the label and app options.
 */
using System;
using App5.Code;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanberaHeader : ContentView
    {
        /// <summary>
        /// Write-only setter that sets both images on every call, so exactly one of back or menu is
        /// visible.
        /// </summary>
        public bool WithBackButton
        {
            set
            {
                if (value)
                {
                    ImgBack.IsVisible = true;
                    ImgMenu.IsVisible = false;
                }
                else
                {
                    ImgBack.IsVisible = false;
                    ImgMenu.IsVisible = true;
                }
            }
        }
        
        /// <summary>
        /// Holds the fetched point total between LoadPoints and AnimPoints_OnFinishedAnimation; it
        /// stays 0 until a fetch succeeds.
        /// </summary>
        int newPoints = 0;

        public LanberaHeader()
        {
            InitializeComponent();
            
            MessagingCenter.Subscribe<NotificationEventArgs>(this, "PikoMiko", (notif) =>
            {
                ShowNewFeedback(notif);
            });

            MessagingCenter.Subscribe<NotificationEventArgs>(this, "Salkipito", (notif) =>
            {
                ShowNewMessage(notif);
            });
            
            // Only the results "1" and "2" reload points; any other string is ignored.
            MessagingCenter.Subscribe<App, string>(this, "RewardPoints", (arg1, result) =>
            {
                if (result == "1" || result == "2")
                {
                    LoadPoints();
                }
            });
            // Setting the context here fires OnBindingContextChanged, which does the initial load;
            // the string value itself is not read in this class.
            BindingContext = "Senlopa";
        }

        void ShowNewFeedback(NotificationEventArgs notif)
        {
            Device.BeginInvokeOnMainThread (() => {
                try{
                
                // The feedback grid stays hidden while the animation plays;
                // AnimNewFeedback_OnFinishedAnimation shows it again.
                GridFeedbackContainer.IsVisible = false;
                AnimNewFeedback.IsVisible = true;
                AnimNewFeedback.PlayAnimation();
                
                App.PlayFeedbackSound();
                
                }catch{}
            });
        }
        
        void ShowNewMessage(NotificationEventArgs notif)
        {
            Device.BeginInvokeOnMainThread (() => {
                try{

                AnimNewMsg.IsVisible = true;
                AnimNewMsg.PlayAnimation();
                
                App.Vibrate(100);
                
                }catch{}
            });
        }
        
        void GestOpenMenu_Tapped(object sender, EventArgs e)
        {
            try{
                
            var shell = (AppShell)Shell.Current;
            shell.OpenMenu();
            
            }catch{}
        }
        
        private void HomePageIconsTap_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread (async() => {
                
                // A tap parameter of 1 opens Convos, and 2 hides the feedback circle before
                // opening FeedbackNot; other numbers do nothing.
                switch (Int32.Parse(((TappedEventArgs)e).Parameter.ToString()))
                {
                    case 1:
                        await Shell.Current.GoToAsync("Convos");
                        break;
                    case 2:
                        FrameFeedbackCircle.IsVisible = false;
                        await Shell.Current.GoToAsync("FeedbackNot");
                        break;
                } 

            });
        }
        
        void AnimNewFeedback_OnFinishedAnimation(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread (async() => {
                
                AnimNewFeedback.IsVisible = false;
                GridFeedbackContainer.IsVisible = true;
                FrameFeedbackCircle.IsVisible = true;
                // Grows to 110% over 250 ms, then settles back to full size with a bounce.
                await GridFeedbackContainer.ScaleTo(1.1, 250);
                await GridFeedbackContainer.ScaleTo(1, 250, Easing.BounceOut);
                
            });
        }
        
        protected override void OnBindingContextChanged()
        {

            LoadPoints();

            // The badge only appears when the local count is positive; at zero the label and
            // visibility are left as they are.
            int countNot = App.CurrentDb.GetLocalNotificationsCount();
            
            if (countNot > 0)
            {
                LblFeedbackCount.Text = countNot.ToString();
                
                Device.BeginInvokeOnMainThread(async () =>
                {
                 
                    AnimNewFeedback.IsVisible = false;
                    FrameFeedbackCircle.IsVisible = true;
                    GridFeedbackContainer.IsVisible = true;
                    await GridFeedbackContainer.ScaleTo(1.1, 250);
                    await GridFeedbackContainer.ScaleTo(1, 250, Easing.BounceOut);
                    
                });
                
            }

        }

        void LoadPoints()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
            {


                // If the request throws, the empty catch leaves newPoints unchanged and skips the
                // animation, so the label keeps its old value.
                var points = await ViewModelOperations.LanberaApiClient.Instance.GetRequest<decimal>("users/GetUserPoints?userID=" + App.CurrentUserId, false);
                // The cast truncates the decimal, so 12.9 becomes 12.
                newPoints = (int)points;
                
                    // The label is updated only when this animation finishes, in
                    // AnimPoints_OnFinishedAnimation.
                    AnimPoints.PlayAnimation();
                
            }
            catch (Exception)
            {
                    
            }
            });
        }

        private void GoToFeedback_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    FrameFeedbackCircle.IsVisible = false;

                    await Shell.Current.GoToAsync("FeedbackNot");
                }
                catch
                {
                }
            });
        }

        void AnimPoints_OnFinishedAnimation(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The stored points and the label are written together, so both show the same
                    // value.
                    App.CurrentAndroidOptions.Points = newPoints;
                    // The "n0" format adds group separators and no decimals; for example, 12345
                    // shows as "12,345" under en-US culture.
                    LblPoints.Text = String.Format("{0:n0}", newPoints);
                    await LblPoints.ScaleTo(1.1, 250);
                    await LblPoints.ScaleTo(1, 250, Easing.BounceOut);
                }
                catch (Exception)
                {
                    
                }
            });
        }

        void AnimNewMsg_OnFinishedAnimation(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread (async() => {
                try{

                // The message circle is shown here but is not hidden anywhere in this class.
                FrameMsgCircle.IsVisible = true;
                await GridMsgContainer.ScaleTo(1.1, 250);
                await GridMsgContainer.ScaleTo(1, 250, Easing.BounceOut);

                }catch(Exception){}
            });
        }

        void GestBack_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread (async() => {
                try{

                    // Pops the navigation stack of Application.Current.MainPage rather than using
                    // a Shell route; any failure is swallowed.
                    await Application.Current.MainPage.Navigation.PopAsync();
                
                }catch{}
            });      
        }
        
        void GestPoints_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread (async() => {
                // Opens the Points route; there is no try block here, unlike the other tap
                // handlers.
                await Shell.Current.GoToAsync("Points");
            });
        }
    }
}

/*
 * Runs a star-rating popup built on Rg.Plugins.Popup. Tapping a star stores the count in
 * selectedRate and reveals the send button. ButtonTapped then dispatches on the tap's string
 * parameter: a rating of 4 or more sends the user to the store page, a lower one flips to a
 * feedback frame, and the other choices mark the user as rated. Each path that ends the popup
 * saves UserLocalInfo through App.CurrentDb and closes through ClosePage.
 */
#nullable disable
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RateUsPopup : Rg.Plugins.Popup.Pages.PopupPage
    {


        /// <summary>
        /// Stays 0 until a star is tapped, so "YesEnjoying" pressed without picking a star takes
        /// the below-4 branch.
        /// </summary>
        int selectedRate = 0;

        public RateUsPopup()
        {
            try
            {
           
                InitializeComponent();
            }
            catch (Exception)
            {

            }
        }

        void ButtonTapped(object sender, EventArgs args)
        {
            try
            {
                // The tap parameter picks the action, and a string that matches no case does
                // nothing. A non-tap argument makes the cast yield null, and the resulting
                // exception lands in the outer catch.
                switch ((args as TappedEventArgs).Parameter.ToString())
                {
                    case "NotEnjoying":
                        FrameEnjoying.IsVisible = false;
                        FrameFeedback.IsVisible = true;
                        // The fade is not awaited, so the handler returns while the feedback frame
                        // is still fading in.
                        FrameFeedback.FadeTo(1, 500);
                        break;
                    case "YesEnjoying":

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                          
                            // A 4 or 5 marks the user as rated and opens the store page. For
                            // example, 3 stars flips to the feedback frame, and Rated stays
                            // unchanged.
                            if (selectedRate >= 4)
                            {
                                App.CurrentAndroidOptions.Rated = true;
                                App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);

                                await ClosePage();
                                await Launcher.OpenAsync(new Uri("http://play.google.com/store/apps/details?id=lanbera_social.app"));
                            }
                            else
                            {
                                await Flip(FrameEnjoying, FrameFeedback);
                            }
                        });
                        break;
                    case "NotRating":
                        // This is the only branch that also resets JoinDate to now. The save runs
                        // on a pool thread, and the close is sent back to the main thread because
                        // popup navigation touches the UI.
                        Task.Run(() =>
                        {
                            App.CurrentAndroidOptions.Rated = true;
                            App.CurrentAndroidOptions.JoinDate = DateTime.Now;
                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await ClosePage();
                            });
                        });

                        break;
                    case "YesRating":
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            App.CurrentAndroidOptions.Rated = true;
                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                            await ClosePage();
                            await Launcher.OpenAsync(new Uri("http://play.google.com/store/apps/details?id=lanbera_social.app"));
                        });

                        break;
                    case "NotFeedback":
                        Task.Run(() =>
                        {
                            App.CurrentAndroidOptions.Rated = true;
                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await ClosePage();
                            });
                        });

                        break;
                    case "YesFeedback":
                        {
                            // Rated is saved before the feedback is sent, so the flag persists
                            // whatever happens to the submission.
                            App.CurrentAndroidOptions.Rated = true;
                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);

                            Task.Run(async () =>
                            {
                                // Null or empty text skips the submission, but the popup still
                                // closes.
                                if (!string.IsNullOrEmpty(TxtFeedback.Text))
                                {
                                    await ViewModelOperations.PostsOperations.Instance.SubmitFeedback(App.CurrentUserId, TxtFeedback.Text);
                                }
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await ClosePage();
                                });


                            });
                        }
                        break;
                }
            }
            catch (Exception)
            {

            }
        }
        public async Task ClosePage()
        {
            try
            {
                // PopAsync is called only when the popup stack holds a page, and it removes the
                // topmost one with animation.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }

            }
            catch
            {

            }
        }

        protected override void OnAppearing()
        {
            // Each image fade is awaited, so the five images appear one after another, about 1.25
            // s in total. After that, the label swings to -90, then to 90, then back to 0.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Img1.FadeTo(1, 250);
                await Img2.FadeTo(1, 250);
                await Img3.FadeTo(1, 250);
                await Img4.FadeTo(1, 250);
                await Img5.FadeTo(1, 250);

                await LblSend.RotateYTo(-90, animationSpeed, Easing.SpringIn);
                await LblSend.RotateYTo(90, animationSpeed, Easing.SpringOut);
                await LblSend.RotateYTo(0, 500, Easing.SpringIn);
            });

        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The parameter is the star number. Star i (0-based) gets star1.png when i+1
                // exceeds the pick and star2.png otherwise. For example, picking 3 sets indices
                // 0–2 to star2 and indices 3–4 to star1.
                var starPicked = int.Parse((e as TappedEventArgs).Parameter.ToString());
                for (int i = 0; i < 5; i++)
                {
                    if (starPicked < i + 1)
                    {
                        ((Image)ListRate.Children[i]).Source = "star1.png";
                    }
                    else
                    {
                        ((Image)ListRate.Children[i]).Source = "star2.png";
                    }
                }
                selectedRate = starPicked;
                // Slides the send button back to its layout position and fades it in, both without
                // awaiting.
                BtnSend.TranslateTo(0, 0, animationSpeed, Easing.Linear);
                BtnSend.FadeTo(1, animationSpeed, Easing.CubicInOut);
            });
        }

     
        /// <summary>
        /// Duration in milliseconds shared by the flip, the send-button and the label animations.
        /// </summary>
        uint animationSpeed = 300;
        async Task Flip(VisualElement from, VisualElement to)
        {
            // The target is shown and the source hidden only while both are edge-on at 90°.
            // Turning the target from 90 to 0 then makes the swap look like a card flip.
            await from.RotateYTo(-90, animationSpeed, Easing.SpringIn);
            to.RotationY = 90;
            to.IsVisible = true;
            from.IsVisible = false;

            await to.RotateYTo(0, animationSpeed, Easing.SpringOut);
        }
    }
}

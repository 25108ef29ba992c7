/*
 * A popup page that takes an image URL and opens it in the system browser, gated by a points
 * request. Tapping check asks the API to add -5 points to the current user. If the reply is false,
 * it shows a watch-ad panel, and the URL opens only after the ad control reports a watched video.
 * The start, loading and watch-ad layouts are toggled so one step shows at a time. After the
 * browser opens, the URL is cleared and the top modal page is popped.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using App5;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoChecker : PopupPage
    {
        private string _imgUrl;
        /// <summary>
        /// The setter resets the layouts to the start step, so it can only be used after
        /// InitializeComponent has created them.
        /// </summary>
        public string ImageUrl
        {
            get => _imgUrl;
            set
            {
                _imgUrl = value;
                LytStart.IsVisible = true;
                LytLoading.IsVisible = false;
                LytWatchAd.IsVisible = false;
            }
        }
        public PhotoChecker()
        {
            try
            {
                InitializeComponent();
                NavigationPage.SetHasNavigationBar(this, false);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Always returns true, so the back button never falls through to the default handling; it
        /// only pops a modal page when one is on the stack.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Navigation.ModalStack.Any())
            {
                Navigation.PopModalAsync();
                return true;
            }
            else
            {
                return true;
            }
        }
        private void CheckFake_Tapped(object sender, EventArgs e)
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                LytStart.IsVisible = false;
                LytLoading.IsVisible = true;
                  // A false reply sends the user to the ad path instead of opening the URL.
                  var continueWithAd=await ViewModelOperations.LanberaApiClient.Instance.GetRequest<bool>(string.Format("users/AddPointsToUser?userid={0}&amount={1}", App.CurrentUserId, -5));
                if (!continueWithAd)
                {
                    LytLoading.IsVisible = false;
                    wTCControl.Initiate();
                    LytWatchAd.IsVisible = true;    
                }
                else
                {

                
                await Browser.OpenAsync(_imgUrl);

                LytStart.IsVisible = true;
                LytLoading.IsVisible = false;

                _imgUrl = null;
                if (Navigation.ModalStack.Any())
                {
                    await Navigation.PopModalAsync();
                }
                }

            });
        }

        /// <summary>
        /// A false value changes nothing, so the watch-ad panel stays visible.
        /// </summary>
        private void WatchToContinue_VideoIsWatched(bool watched)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
               
                    if (watched)
                    {
                        await Browser.OpenAsync(_imgUrl);

                        LytStart.IsVisible = true;
                        LytLoading.IsVisible = false;

                        _imgUrl = null;
                        if (Navigation.ModalStack.Any())
                        {
                            await Navigation.PopModalAsync();
                        }
                }

            });

        }

        protected override void OnDisappearing()
        {
            // Stops the ad control that was started on the ad path.
            wTCControl.Deactivate();
        }
    }
}

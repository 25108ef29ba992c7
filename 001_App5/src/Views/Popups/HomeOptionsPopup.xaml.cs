/*
 * A popup of home options that closes itself before acting on a tap. Profile and new-post taps pop
 * the popup, then push the matching tabbed page onto the main page's navigation. Rate-us records a
 * flag, then opens the app's store page. Each time the popup disappears, it raises
 * OptionsAreClosed.
 */
using App5.Code;
using App5.Views.Users;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeOptionsPopup : PopupPage
    {
        public delegate void OptionsClosed();
        public event OptionsClosed OptionsAreClosed;

        public HomeOptionsPopup()
        {
            try
            {
                InitializeComponent();

                // An alpha of 0.75 leaves the page beneath partly visible through a white veil.
                this.BackgroundColor = Color.FromRgba(255, 255, 255, 0.75);
            }
            catch (Exception e)
            {

            }
        }

        protected override void OnAppearing()
        {

        }

        protected override void OnDisappearing()
        {
            // This fires on every disappearance, including the pops done by the tap handlers, so
            // listeners hear of any close.
            OptionsAreClosed?.Invoke();
        }

        public async Task ClosePage()
        {
            await PopupNavigation.Instance.PopAsync();
        }

        private async void ViewProfileTapped(object sender, EventArgs e)
        {
            // The pop is awaited first, so the new page is pushed only after the popup is gone.
            await ClosePage();

            await Application.Current.MainPage.Navigation.PushAsync(new EditProfileTabbedPage());
        }

        private async void NewPostTapped(object sender, EventArgs e)
        {
            await ClosePage();
            await Application.Current.MainPage.Navigation.PushAsync(new AddPostsTabbedPage());
        }

        private void RateUsTapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The flag is stored before the store page opens, so it is kept even if opening
                // the link fails.
                AppProperties.UpdateAppProperty("Rated", true);
                await ClosePage();

                Device.OpenUri(new Uri("http://play.google.com/store/apps/details?id=stranger_chat_app.app"));
            });
        }

        private void LastMsgTapped(object sender, EventArgs e)
        {

        }
    }
}

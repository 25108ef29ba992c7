/*
 * A base page for content pages: its protected constructor binds the page to
 * App.CurrentContentViewModel, copies the current user's name and id into static fields and clears
 * SelectedBytes. Subclasses attach GetTapPhotoRecognizer to a view so that one tap runs PickPhoto,
 * which shows a content warning and then opens the platform photo gallery.
 */
using App5.ViewModelOperations;
using Xamarin.Forms;

namespace App5.Views
{
    public class RightNowContentPage : ContentPage
    {
        private static byte[] SelectedBytes;
        public static string UserName;
        public static string UserID;

        protected RightNowContentPage()
        {
            BindingContext = App.CurrentContentViewModel;
            // The fields are static, so building any derived page resets the selection and
            // overwrites the user fields for every page.
            SelectedBytes = null;
            UserName = App.CurrentUserName;
            UserID = App.CurrentUserId;
            BackgroundColor = Color.FromHex("#f2f0f0");
            NavigationPage.SetHasNavigationBar(this, true);
        }

        protected void PickPhoto()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("Warning!", "Photos containing nudity or violence are not allowed. Otherwise your account will be banned.", "OK");
                // The gallery opens only after the alert is dismissed, because the call waits on
                // DisplayAlert.
                DependencyService.Get<Code.PhotoGalleryInterface>(DependencyFetchTarget.GlobalInstance).BringUpPhotoGallery();
            });
        }

        protected IGestureRecognizer GetTapPhotoRecognizer()
        {
            var tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = new Command(PickPhoto),
                NumberOfTapsRequired = 1
            };
            return tapGestureRecognizer;
        }

        protected async void ShowLoading()
        {
        }

        protected async void HideLoading()
        {
        }
    }
}

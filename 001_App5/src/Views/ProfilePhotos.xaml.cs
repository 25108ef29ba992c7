/*
 * Shows a user's photos and hides itself when the user has none. LoadUserPhotos, called by the
 * userId constructor or directly, fetches photo ids on the main thread and wraps each in a
 * UserBasicPhoto with a resolved URL and a shared width. The wrapped photos are bound to
 * FytPhotos. Tapping an image sets PagesInstances.IsShowingPic and opens it in the app's photo
 * viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App5.ViewModelOperations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ViewModelOperations;


namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePhotos : ContentView
    {

        /// <summary>
        /// This constructor loads nothing, so the caller must call LoadUserPhotos.
        /// </summary>
        public ProfilePhotos()
        {
            InitializeComponent();

        }

        public ProfilePhotos(string userId)
        {
            InitializeComponent();
            LoadUserPhotos(userId);
        }


        public void LoadUserPhotos(string UserId)
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                var photos = await UsersOperations.Instance.GetUsePhotos(UserId);

                // Half the screen width minus 30, e.g. 720 gives 330; Value throws if the width is
                // null.
                var widthReques = (App.CurrentAndroidOptions.CurrentScreenWidth / 2).Value - 30d;


                IndLoading.IsVisible = false;
                var userPhotos = new List<UserBasicPhoto>();
                // A null or empty result hides the whole view instead of binding an empty list.
                if (photos != null && photos.Any())
                {
                    this.IsVisible = true;
                    foreach (var item in photos)
                    {
                        userPhotos.Add(new UserBasicPhoto() { ImgUrl = ServerAddress.Resolve("http://photos.example/photos/" +  item + ".jpg"), Width = widthReques });
                    }
                    BindableLayout.SetItemsSource(FytPhotos, userPhotos);
                    IndLoading.IsVisible = false;
                }
                else
                {
                    IndLoading.IsVisible = false;
                    this.IsVisible = false;
                }

            });

        }

        private void TapPic_Tapped(object sender, EventArgs e)
        {
            // Any exception from the cast or the viewer is swallowed.
            try
            {
                var img = (Image)sender;
                if (sender != null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        PagesInstances.IsShowingPic = true;
                        App.OpenPhotoViewer(img.Source, false);
                    });
                }
            }
            catch
            {

            }

        }
    }




    /// <summary>
    /// One bound item per photo; every item gets the same Width.
    /// </summary>
    public class UserBasicPhoto
    {
        public string ImgUrl { get; set; }
        public double Width { get; set; }
    }
}

/*
 * Shows the current user's photos as square tiles and lets the user add and delete them. On first
 * appearance, LoadUsers fetches the photo names for App.CurrentUserId on a background task. It
 * then rebuilds lvPhotos on the main thread and always ends the list with an add tile. Image bytes
 * that arrive through the "ImageSelected" message are uploaded, and the returned name becomes a
 * new tile placed just before the add tile. A confirmed delete calls the service and then reloads
 * the whole list, while the message subscription lives only between OnAppearing and
 * OnDisappearing.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ViewModelOperations;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditUserPhotos : ContentPage
    {
        private List<SharedModel.UserPhoto> photos;
        /// <summary>
        /// Cleared on the first OnAppearing so the photo list is fetched once, not again each time
        /// the page reappears.
        /// </summary>
        private bool _firstLoaded = true;
        /// <summary>
        /// Side length of every tile, including the add tile; it stays 100 when the screen width is
        /// unknown.
        /// </summary>
        private int width = 100;
        public EditUserPhotos()
        {
            try
            {
                InitializeComponent();
                Title = "My Photos";
                if (App.CurrentAndroidOptions.CurrentScreenWidth != null)
                {
                    // Half the screen width minus 30; for example, a width of 720 gives 330.
                    width = App.CurrentAndroidOptions.CurrentScreenWidth.Value / 2 - 30;
                }
                photos = new List<SharedModel.UserPhoto>();
            }
            catch (Exception)
            {
            }
        }

        protected override void OnAppearing()
        {
            // Subscribed on each appearance and unsubscribed in OnDisappearing, so this page holds
            // at most one handler while it is visible.
            MessagingCenter.Subscribe<byte[]>(this, "ImageSelected", (args) =>
            {
                ImageRecieved(args);
            });
            if (_firstLoaded)
            {
                _firstLoaded = false;
                LoadUsers();
            }
        }

        public void LoadUsers()
        {
            // The fetch runs off the UI thread, and every change to the layout is posted back to
            // the main thread.
            Task.Run(async () =>
            {
                List<string> lstItems = await ViewModelOperations.UsersOperations.Instance.GetUsePhotos(App.CurrentUserId);
                // The posted actions run in the order they are queued, so the clear comes first
                // and the add tile is added last, after all photo tiles.
                Device.BeginInvokeOnMainThread(() =>
                {
                    IndLoading.IsVisible = false;
                    lvPhotos.Children.Clear();
                });
                // On null or an empty list, only the add tile is added, after the loading
                // indicator is hidden.
                if (lstItems != null && lstItems.Any())
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        for (int i = 0; i < lstItems.Count; i++)
                        {
                            lvPhotos.Children.Add(CreatePhotoItem(lstItems[i]));
                        }
                    });
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    // ImageRecieved depends on this tile staying the last child.
                    lvPhotos.Children.Add(CreateAddButton());
                });
            });
        }

        private Frame CreateAddButton()
        {
            var mainView = new Frame()
            {
                BorderColor = Color.LightGray,
                BackgroundColor = Color.White,
                Padding = new Thickness(5),
                Margin = new Thickness(10)
            };
            var grid = new Grid()
            {
                WidthRequest = width,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = width,
                BackgroundColor = Color.White
            };
            grid.Children.Add(new Image()
            {
                WidthRequest = 50,
                HeightRequest = 50,
                Source = "addpic.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            });
            // Tapping the add tile starts photo picking through AppHelper; the upload happens only
            // when bytes come back through the ImageSelected message.
            var pickPhotoTapRecognizer = new TapGestureRecognizer();
            pickPhotoTapRecognizer.Tapped += (s, e) =>
            {
                AppHelper.PickPhoto();
            };
            grid.GestureRecognizers.Add(pickPhotoTapRecognizer);
            mainView.Content = grid;
            return mainView;
        }
        /// <summary>
        /// Builds a tile from raw image bytes, with a minus icon above the image; unlike the URL
        /// overload it attaches no tap handlers.
        /// </summary>
        private Frame CreatePhotoItem(byte[] imgContent)
        {
            var mainView = new Frame()
            {
                BorderColor = Color.LightGray,
                BackgroundColor = Color.White,
                Padding = new Thickness(5),
                Margin = new Thickness(5)
            };
            var photoLayout = new StackLayout();


            photoLayout.Children.Add(new Image()
            {
                WidthRequest = 10,
                HeightRequest = 10,
                Source = "minus.png",
                HorizontalOptions = LayoutOptions.Center,
            });
            photoLayout.Children.Add(new FFImageLoading.Forms.CachedImage()
            {
                WidthRequest = width,
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = width,
                Transformations = new List<FFImageLoading.Work.ITransformation>() { new FFImageLoading.Transformations.CropTransformation() },
                Source = ImageSource.FromStream(() => new System.IO.MemoryStream(imgContent)),
                Aspect = Aspect.AspectFill
            });
            mainView.Content = photoLayout;
            return mainView;
        }

        /// <summary>
        /// Builds a tile for a photo stored under imgUrl, a name that is placed into the resolved
        /// photo address and also passed to the delete service.
        /// </summary>
        private StackLayout CreatePhotoItem(string imgUrl)
        {

            var photoLayout = new StackLayout();

            var deletePhotoImage = new Image()
            {
                WidthRequest = 10,
                HeightRequest = 10,
                Source = "minus.png",
                HorizontalOptions = LayoutOptions.Center,
            };
            photoLayout.Children.Add(deletePhotoImage);

            var mainImage = new FFImageLoading.Forms.CachedImage()
            {
                WidthRequest = width,
                DownsampleToViewSize = true,
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = width,
                Transformations = new List<FFImageLoading.Work.ITransformation>() { new FFImageLoading.Transformations.CropTransformation() },
                Source = ServerAddress.Resolve($"http://photos.example/photos/{imgUrl}.jpg"),
                Aspect = Aspect.AspectFill
            };
            photoLayout.Children.Add(mainImage);
            var deletePhotoTapRecognizer = new TapGestureRecognizer();
            // The delete flow runs on the main thread because it shows alerts and awaits the
            // user's answer before calling the service.
            deletePhotoTapRecognizer.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var answer = await DisplayAlert("Warning!", "Are you sure you want to delete this photo permanently?", "Yes", "No");
                    if (answer)
                    {
                        var isDeleted = await ViewModelOperations.UsersOperations.Instance.DeleteUserPhoto(App.CurrentUserId, imgUrl);
                        // After a successful delete, the whole list is reloaded rather than just
                        // this tile being removed, so the layout matches the server again.
                        if (isDeleted)
                            LoadUsers();
                        else
                            await DisplayAlert("Error!", "Error occured, please try again later", "Ok");
                    }
                });
            };
            deletePhotoImage.GestureRecognizers.Add(deletePhotoTapRecognizer);
            var showPhotoTapRecognizer = new TapGestureRecognizer();
            showPhotoTapRecognizer.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                });
            };
            mainImage.GestureRecognizers.Add(showPhotoTapRecognizer);
            return photoLayout;
        }

        /// <summary>
        /// Uploads the picked bytes while the loading indicator is shown.
        /// </summary>
        private void ImageRecieved(byte[] imageBytes)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                IndLoading.IsVisible = true;
                var resultPath = await ViewModelOperations.UsersOperations.Instance.AddUserPhoto(App.CurrentUserId, imageBytes);
                IndLoading.IsVisible = false;
                // The insert position Count - 1 puts the new tile before the add tile; for
                // example, with three photos plus the add tile there are four children, so the
                // insert goes at index 3. An empty or null result adds nothing.
                if (!string.IsNullOrEmpty(resultPath))
                    lvPhotos.Children.Insert(lvPhotos.Children.Count - 1, CreatePhotoItem(resultPath));
            });
        }

        private void OnProfileClicked(object sender, EventArgs e)
        {
            if ((sender as ViewCell).BindingContext is SharedModel.UserFollower user)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                });
            }
        }
        protected override void OnDisappearing()
        {
            // Matches the subscription in OnAppearing, so images picked while the page is hidden
            // are not handled here.
            MessagingCenter.Unsubscribe<byte[]>(this, "ImageSelected");
        }
    }
}

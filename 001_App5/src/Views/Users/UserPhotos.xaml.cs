/*
 * Shows a grid of the targeted user's photos and opens a profile from a follower cell. On first
 * appearance it fetches the photo ids for App.CurrentTargetedUserId off the UI thread, then hides
 * the loading indicator and adds one tappable square tile per id on the main thread. Tapping a
 * tile opens that photo in a modal viewer. Tapping a follower cell overwrites the App's targeted
 * user name and id before pushing the profile page, and those values are what the profile page and
 * this loader read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ViewModelOperations;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserPhotos : ContentPage
    {
        /// <summary>
        /// Guards OnAppearing so the photos are fetched and added once per page instance; returning
        /// to the page does not add the tiles again.
        /// </summary>
        private bool _firstLoaded = true;

        public UserPhotos()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
            }
        }

        protected override void OnAppearing()
        {
            if (_firstLoaded)
            {
                _firstLoaded = false;
                LoadUsers();
            }
        }

        public void LoadUsers()
        {
            Task.Run(async () =>
            {
                var result = await UsersOperations.Instance.GetUsePhotos(App.CurrentTargetedUserId);
                // The indicator is hidden whether or not any photos came back, so an empty or null
                // result leaves an empty grid.
                Device.BeginInvokeOnMainThread(()=> IndLoading.IsVisible = false);

                if (result != null && result.Any())
                {
                   Device.BeginInvokeOnMainThread(() =>
                   {
                       // Tile side is half the screen width less 20, so two tiles plus their
                       // 5-unit margins fit per row; for example, a width of 720 gives 340 by 340
                       // tiles.
                       var width = (App.CurrentAndroidOptions.CurrentScreenWidth.Value / 2) - 20;

                        for (int i = 0; i < result.Count; i++)
                        {
                            // url is declared inside the loop, so each tap handler captures its
                            // own photo address rather than the last one.
                            var url = ServerAddress.Resolve($"http://media-host.example/photos/{result[i]}.jpg");
                           
                            var layout = new CachedImage
                            {
                                WidthRequest = width,
                                DownsampleToViewSize = true,
                                Margin = new Thickness(5, 5, 5, 5),
                                VerticalOptions = LayoutOptions.Center,
                                HorizontalOptions = LayoutOptions.Center,
                                HeightRequest =   width,
                                Transformations = new List<FFImageLoading.Work.ITransformation> {new CropTransformation() },
                                Source = url,
                                Aspect = Aspect.Fill,
                            };

                            var gesture = new TapGestureRecognizer();
                            gesture.Tapped += (s, e) =>
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Navigation.PushModalAsync(new PhotoViewer(url));
                                });
                            };
                            layout.GestureRecognizers.Add(gesture);
                            lvPhotos.Children.Add(layout);
                        }
                   });
                }
            });
        }

        private void OnProfileClicked(object sender, EventArgs e)
        {
            // The sender must be a ViewCell, because the direct cast throws otherwise; a binding
            // context that is not a UserFollower is ignored.
            var senderElement = (ViewCell)sender;
            var item = senderElement.BindingContext as UserFollower;
            if (item == null) return;

            Device.BeginInvokeOnMainThread(() =>
            {
                // Both the name and the id must be set before the push, because they are shared
                // App state and not arguments to the profile page.
                App.CurrentTargetedUserName = item.Name;
                App.CurrentTargetedUserId = item.ID.ToString();
                Navigation.PushAsync(new ProfileTabbedPage());
            });
        }
    }
}

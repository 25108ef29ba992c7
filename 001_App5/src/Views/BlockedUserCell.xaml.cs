/*
 * Displays one entry in a blocked-users list, bound to a UserFollower, with three tap handlers
 * that each read that binding context and show a warning alert if it is missing. Profile and photo
 * taps pass the follower's name and ID, or its image, to App-level openers on the main thread. The
 * unblock tap only acts while the current page is a BlockedUsers page. It swaps the label for an
 * indicator during the API call and asks that page to reload on success.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlockedUserCell : ContentView
    {
        public BlockedUserCell()
        {
            InitializeComponent();
        }

        void ViewProfile_Tapped(System.Object sender, System.EventArgs e)
        {
            // The cast gives null both when the cell is unbound and when it is bound to another
            // type, so either case ends in the alert.
            var UserPost = this.BindingContext as SharedModel.UserFollower;
            if (UserPost == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => await App.OpenUserProfile(UserPost.Name.Trim(), UserPost.ID.ToString()));
        }

        void ViewUserPhoto_Tapped(System.Object sender, System.EventArgs e)
        {
            var UserPost = this.BindingContext as SharedModel.UserFollower;
            if (UserPost == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(() => App.OpenPhotoViewer(UserPost.ProfileImg, true));
        }

        void BtnFollowTap_Tapped(System.Object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The later cast to BlockedUsers relies on this check; taps while another page
                    // is current are ignored silently.
                    if (PagesInstances.CurrentPage == null || PagesInstances.CurrentPage.GetType() != typeof(BlockedUsers))
                        return;


                    var UserPost = this.BindingContext as SharedModel.UserFollower;
                    if (UserPost == null)
                    {
                        await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }

                    IndFollow.IsVisible = true;
                    LblFollow.IsVisible = false;
                    // On true the page reloads its list, so the indicator is left showing and is
                    // not reset here.
                    if (await ViewModelOperations.LanberaApiClient.Instance.GetRequest<bool>($"users/UnBlockUser?userId={ App.CurrentUserId }&toBeBlockedID={ UserPost.ID }", false))
                    {
                        ((BlockedUsers)PagesInstances.CurrentPage).ReloadContent();
                        return;
                    }

                    // On a false result the label comes back so the user can tap again.
                    IndFollow.IsVisible = false;
                    LblFollow.IsVisible = true;
                    await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK");
                }
                catch (Exception) { }
            });
        }
    }
}

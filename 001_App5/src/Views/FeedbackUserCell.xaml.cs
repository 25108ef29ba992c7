/*
 * Code-behind for a view that shows one user from a post's feedback list, taking a
 * sp_GetPostFeedBackDetails_Result item as its BindingContext. Three tap handlers read that item
 * when tapped: one opens the user's profile, one sets a shared photo flag, and one switches
 * following on or off through a GetRequest call and then updates the item's IsFollowing,
 * ButtonText and ButtonColor. Each handler shows a warning alert and stops if the binding context
 * is not that type.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App5.ViewModelOperations;
using SharedModel;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackUserCell : ContentView
    {
        public FeedbackUserCell()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {

            }
        }

        private void ViewProfile_Tapped(object sender, EventArgs e)
        {
            var user = BindingContext as sp_GetPostFeedBackDetails_Result;
            // The cast gives null both when no context is set and when it holds another type, so
            // either case ends in the alert instead of a null dereference.
            if (user == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            // UserName is trimmed and the numeric ID is converted to a string before opening the
            // profile.
            Device.BeginInvokeOnMainThread(async () => { await App.OpenUserProfile(user.UserName.Trim(), user.UserID.ToString()); });
        }

        private void ViewUserPhoto_Tapped(object sender, EventArgs e)
        {
            var user = BindingContext as sp_GetPostFeedBackDetails_Result;
            if (user == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                // Only the shared flag is set here; the user item itself is not passed on.
                AppHelper.IsShowingPhoto = true;
            });
        }

        private void BtnFollowTap_Tapped(object sender, EventArgs e)
        {
            // The whole handler runs on the main thread, so reading the context, toggling the
            // indicator and showing alerts all happen there.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var user = BindingContext as sp_GetPostFeedBackDetails_Result;
                if (user == null)
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                    return;
                }

                // The busy indicator replaces the label while the request is pending, and every
                // branch below swaps them back.
                IndFollow.IsVisible = true;
                LblFollow.IsVisible = false;

                // The current state picks the endpoint: when not following, FollowUser is called,
                // otherwise UnfollowUser.
                if (user.IsFollowing.Value == false)
                {
                    // Only a true result flips the item's state, so a failed call leaves the item
                    // unchanged and shows an error.
                    if (await LanberaApiClient.Instance.GetRequest<bool>($"UserProfile/FollowUser?followerId={App.CurrentUserId}&followerName={App.CurrentUserName.Trim()}&userToFollowId={user.UserID}", false))
                    {
                        user.IsFollowing = true;
                        IndFollow.IsVisible = false;
                        LblFollow.IsVisible = true;
                        user.ButtonColor = "#cccccc";
                        user.ButtonText = "Unfollow";
                    }
                    else
                    {
                        IndFollow.IsVisible = false;
                        LblFollow.IsVisible = true;
                        await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK");
                    }
                }
                else
                {
                    // The unfollow request sends only the two IDs, not the current user's name.
                    if (await LanberaApiClient.Instance.GetRequest<bool>($"UserProfile/UnfollowUser?userId={App.CurrentUserId}&userToFollowId={user.UserID}", false))
                    {
                        IndFollow.IsVisible = false;
                        LblFollow.IsVisible = true;
                        user.IsFollowing = false;
                        user.ButtonColor = "#61aad3";
                        user.ButtonText = "Follow";
                    }
                    else
                    {
                        IndFollow.IsVisible = false;
                        LblFollow.IsVisible = true;
                        await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK");
                    }
                }
            });
        }
    }
}

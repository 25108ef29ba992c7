/*
 * Shows a user's profile page and lets the viewer follow or message that user, or, as an admin,
 * ban the user and delete their picture or about text. The "id" and "name" navigation query
 * parameters fill UserId and UserName. OnAppearing prepares the page and sets
 * RVRefresh.IsRefreshing, and the refresh handler then calls LoadProfile. LoadProfile fetches the
 * profile on the main thread, fills the labels and child sections, and keeps the result in
 * userProfileEntity and the about text in _fullAbout. Later taps read that stored state: the
 * follow handler flips IsFollowed, the picture tap opens the viewer, and the more tap expands the
 * about text.
 */
using App5.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SharedModel;
using App5.ViewModelOperations;
using FFImageLoading;
using FFImageLoading.Transformations;

namespace App5.Views
{
	/// <summary>
	/// User Profile page
	/// </summary>
	[QueryProperty("UserId", "id")]
	[QueryProperty("UserName", "name")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UserProfile : BaseView
	{
        /// <summary>
        /// Full, untruncated Interests text from the last load. LoadProfile shows at most 125
        /// characters of it, and OpenMore_Tapped restores the whole text from here.
        /// </summary>
        string _fullAbout;

		 /// <summary>
		 /// Filled from the "id" query parameter. It is used in every API request path and compared
		 /// with App.CurrentUserId after lower-casing, so a null value throws inside LoadProfile
		 /// and ends in its catch block.
		 /// </summary>
		 public string UserId { get; set; }
        /// <summary>
        /// Filled from the "name" query parameter. It appears in the follow and ban messages, is
        /// passed to the chat, posts and followers pages, and is the key BanUser receives.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Last profile returned by the API, null until the first successful load. The follow
        /// handler reads and flips its IsFollowed flag, and the picture tap opens the viewer only
        /// when it is set.
        /// </summary>
        private UserProfileEntity userProfileEntity;

        /// <summary>
        /// Runs entirely on the main thread because it updates view elements after the awaited
        /// request. Every exit path (success, null result or exception) sets RVRefresh.IsRefreshing
        /// back to false so the refresh spinner stops.
        /// </summary>
        public void LoadProfile()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {

                    //check if the current user Id is equal to the profile user id, then hide the footer bar
                    if (App.CurrentUserId.ToLower() == UserId.ToLower())
                    {
                        FooterBar.IsVisible = false;
                    }


                    //rest api
                    userProfileEntity = await LanberaApiClient.Instance.GetRequest<UserProfileEntity>
                        ("UserProfile/GetProfile?id=" + this.UserId + "&currentUserId=" + App.CurrentUserId);

                    // A null result shows an alert and returns, leaving the labels from any
                    // earlier load untouched.
                    if (userProfileEntity == null)
                    {
                        RVRefresh.IsRefreshing = false;
                        await Application.Current.MainPage.DisplayAlert("Error", "Error occured! please check your connection or try again after awhile.", "Ok");
                        return;
                    }

                    //load profile image
                    if (!string.IsNullOrEmpty(userProfileEntity.ImgUrl))
                    {
                        ImgProfilePic.Source = userProfileEntity.ImgUrl;
                    }

                    // Each section is cleared before it is added, so repeated refreshes do not
                    // stack duplicates. Photos are loaded by user id, while interests and social
                    // accounts take the fetched entity.
                    PhotosContainer.Children.Clear();
                    PhotosContainer.Children.Add(new ProfilePhotos(UserId));

                    InterestsContainer.Children.Clear();
                    InterestsContainer.Children.Add(new ProfileInterests(userProfileEntity));

                    SocialAccountsContainers.Children.Clear();
                    SocialAccountsContainers.Children.Add(new ProfileSocialAccounts(userProfileEntity));

                    ImgHeaderImg.Source = userProfileEntity.ImgUrl;
                    ImgProfilePic.Source = userProfileEntity.ImgUrl;
                    LblName.Text = userProfileEntity.Name;
                    LblLastSeen.Text = "Last seen " + userProfileEntity.LastOnlineTime;
                    // Formats as two-digit day, abbreviated month and year, e.g. 5 March 2021
                    // becomes "05 Mar 2021" under an English culture. A missing date shows "Not
                    // Defined".
                    LblJoinDate.Text = userProfileEntity.JoinDate.HasValue ? userProfileEntity.JoinDate.Value.ToString("dd MMM yyyy") : "Not Defined";
                    // "{0:#,0}" adds group separators and no decimals, e.g. 12345 becomes "12,345"
                    // under an en-US culture and 0 stays "0". The follower count below uses plain
                    // ToString without separators.
                    LblPostsNum.Text = string.Format("{0:#,0}", userProfileEntity.NumOfPosts); 
                    LblFollowersNum.Text = userProfileEntity.NumOfFollowers.ToString();
                    LblPointsNum.Text = string.Format("{0:#,0}", userProfileEntity.Points);

                    // The gender row is both hidden and shown here, so a refresh that finds a
                    // value restores the row.
                    if (string.IsNullOrEmpty(userProfileEntity.Gender))
                    {
                        LytGender.IsVisible = false;
                    }
                    else
                    {
                        LblGender.Text = userProfileEntity.Gender;
                        LytGender.IsVisible = true;
                    }

                    // Button text and colour follow IsFollowed; the follow handler repeats these
                    // two lines after each change so both stay in step.
                    BtnFollow.Text = userProfileEntity.IsFollowed ? "UnFollow" : "Follow";
                    BtnFollow.BackgroundColor = userProfileEntity.IsFollowed ? Color.DarkRed : (Color)Color.FromHex("#2450FF");

                    _fullAbout = userProfileEntity.Interests;


                    // Text longer than 125 characters is cut to its first 125 plus "..", e.g. a
                    // 200-character text shows 125 characters then "..", and LblMore keeps its
                    // text so the user can tap for the rest. Text of 125 or fewer characters shows
                    // in full with LblMore emptied.
                    if (!string.IsNullOrEmpty(_fullAbout))
                    {
                        
                        if(_fullAbout.Length >125)
                        {

                            LblAbout.Text = _fullAbout.Substring(0, 125) + "..";
                        }
                        else
                        {
                            LblAbout.Text = _fullAbout;
                            LblMore.Text = "";
                        }

                        AboutContainer.IsVisible = true;
                    }
                    else
                    {
                        AboutContainer.IsVisible = false;
                    }


                    // The Latitude value is shown as the location text; when it is empty the whole
                    // country row is hidden.
                    if (!string.IsNullOrEmpty(userProfileEntity.Latitude))
                    {
                        LblLocation.Text = userProfileEntity.Latitude;
                    }
                    else
                    {
                        LytCountry.IsVisible = false;
                    }


                    // "Not Specified" marks a missing mood or age. Any other value, including
                    // null, is displayed.
                    if (userProfileEntity.LastMood != "Not Specified")
                    {
                        LblMood.Text = "Last Mood: " + userProfileEntity.LastMood;
                    }
                    else
                    {
                        LblMood.IsVisible = false;
                    }

                    if (userProfileEntity.Age != "Not Specified")
                    {
                        LblAge.Text = userProfileEntity.Age;
                        LytAge.IsVisible = true;
                    }
                    else
                    {
                        LytAge.IsVisible = false;
                    }

                    RVRefresh.IsRefreshing = false;
                }
                catch
                {
                    // Any exception from the request or the UI updates lands here, including a
                    // null UserId or App.CurrentUserId hitting ToLower.
                    RVRefresh.IsRefreshing = false;
                    await Application.Current.MainPage.DisplayAlert("Error", "Error occured! please check your connection or try again after awhile.", "Ok");
                }

            });
        }
        /// <summary>
        /// When PagesInstances.IsShowingPic is true, the flag is cleared and the method returns
        /// early, skipping the admin buttons, animation, scroll and reload.
        /// </summary>
        protected override void OnAppearing()
        {
            if(PagesInstances.IsShowingPic==true)
            {
                PagesInstances.IsShowingPic = false;
                return;
            }
            else if(AppHelper.IsAdmin())
            {
                // Admin-only controls are made visible here and nothing in this class hides them
                // again.
                this.BtnBan.IsVisible = true;
                this.BtnDeleteProfileAbout.IsVisible = true;
                this.BtnDeleteProfilePic.IsVisible = true;
            }

            try
            {
                // The founder row shows only for one account name, compared after lower-casing and
                // trimming. A null UserName throws, and the catch hides the row.
                if (UserName.ToLower().Trim() == "janedoe")
                    LytFounder.IsVisible = true;
                else
                    LytFounder.IsVisible = false;
            }
            catch (Exception)
            {
                LytFounder.IsVisible = false;
            }

            View[] elems = { ProfilePicture, ProfileInfo, FooterBar };
            StartAnimation(elems);

            Device.BeginInvokeOnMainThread(async () =>
            {
                // Queued on the main thread, so the unanimated scroll to y = 200 runs after
                // OnAppearing returns.
                await this.SvMain.ScrollToAsync(0, 200, false);
            });
            // Setting IsRefreshing to true shows the spinner and starts the load. The refresh view
            // raises Refreshing, and RVRefresh_Refreshing answers by calling LoadProfile.
            RVRefresh.IsRefreshing = true;
        }

        private void OpenNewPage(object sender, EventArgs e)
        {

        }

        private void RVRefresh_Refreshing(object sender, EventArgs e)
        {
            this.LoadProfile();
        }

     
        /// <summary>
        /// Pops only when the navigation stack has entries; otherwise the tap does nothing.
        /// </summary>
        private void GoBack_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (Application.Current.MainPage.Navigation.NavigationStack.Any())
                    await Application.Current.MainPage.Navigation.PopAsync();
            });
        }

        /// <summary>
        /// Picks the unfollow or follow endpoint from the stored IsFollowed flag. If no profile has
        /// loaded, userProfileEntity is null and the resulting exception shows the generic error
        /// alert.
        /// </summary>
        private void GestFollow_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (userProfileEntity.IsFollowed)
                    {
                        //is followed, unfollow
                        var result = await LanberaApiClient.Instance.GetRequest<bool>("UserProfile/UnfollowUser?userId=" + App.CurrentUserId  + "&userToFollowId=" + this.UserId);
                        if (result)
                        {
                            // The success alert is awaited before the flag flips, so the button
                            // keeps its old label until the user dismisses the alert.
                            await DisplayAlert("Done!", "You unfollowed " + UserName + " successfully.", "Ok");
                            userProfileEntity.IsFollowed = false;
                            BtnFollow.Text = userProfileEntity.IsFollowed ? "UnFollow" : "Follow";
                            BtnFollow.BackgroundColor = userProfileEntity.IsFollowed ? Color.DarkRed : (Color)Color.FromHex("#2450FF");
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again later", "OK");
                        }
                    }
                    else
                    {
                        //follow
                        var result = await LanberaApiClient.Instance.GetRequest<bool>("UserProfile/FollowUser?followerId=" + App.CurrentUserId + "&followerName=" + App.CurrentUserName.Trim() + "&userToFollowId=" + this.UserId);
                        // The follow request also sends the current user's trimmed name as
                        // followerName. A false result leaves IsFollowed unchanged, so the next
                        // tap retries the same action.
                        if (result)
                        {
                            await DisplayAlert("Done!", "You followed " + UserName + " successfully.", "Ok");
                            userProfileEntity.IsFollowed = true;
                            BtnFollow.Text = userProfileEntity.IsFollowed ? "UnFollow" : "Follow";
                            BtnFollow.BackgroundColor = userProfileEntity.IsFollowed ? Color.DarkRed : (Color)Color.FromHex("#2450FF");

                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again later", "OK");
                        }
                    }
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again later", "OK");
                }
            });
        }



        private void GestMessage_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {


                // Opens a chat with this profile's user through App.OpenChatPage, passing the id
                // and name from the query parameters.
                await App.OpenChatPage(this.UserId, this.UserName, true);

            });
        }

        /// <summary>
        /// Asks for confirmation first; choosing No ends the handler without any request. The ban
        /// request is keyed by UserName, not UserId.
        /// </summary>
        private void BtnBan_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var temp = await DisplayAlert("Sure?", "Are you sure you want to block " + UserName + "?", "Yes", "No");
                if (temp)
                {
                    var result = await UsersOperations.Instance.BanUser(UserName);
                    if (result)
                    {

                        await DisplayAlert("Done!", "This sandy has been bocked", "OK");
                    }
                    else
                    {
                        await DisplayAlert("Error!", "Process failed please try again ", "OK");
                    }
                }
            });
        }


        private void OpenPosts_Tapped(object sender, EventArgs e)
        {
            App.OpenUserPosts(UserName, this.UserId);
        }

        private void OpenFollowers_Tapped(object sender, EventArgs e)
        {
            App.OpenUserFollowers(UserName, this.UserId);
        }

     

        /// <summary>
        /// The two admin delete handlers differ only in the code parameter; going by their
        /// messages, 1 removes the picture and 2 the about section. Neither reloads the page, so
        /// the removed content stays on screen until the next refresh.
        /// </summary>
        private void BtnDeleteProfilePic_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var result = await LanberaApiClient.Instance.GetRequest<bool>
                    ($"UserProfile/DeleteProfileContent?userId={this.UserId}&code=1");

                if (result)
                {
                    await DisplayAlert("Done!", "Profile picture deleted successfully.", "Ok");
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again later", "OK");
                }
            });
        }

        private void BtnDeleteProfileAbout_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var result = await LanberaApiClient.Instance.GetRequest<bool>
                    ($"UserProfile/DeleteProfileContent?userId={this.UserId}&code=2");

                if (result)
                {
                    await DisplayAlert("Done!", "Profile about section deleted successfully.", "Ok");
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again later", "OK");
                }
            });
        }

        /// <summary>
        /// Taps before the first successful load do nothing; an empty ImgUrl is still passed on to
        /// the viewer.
        /// </summary>
        private void GestProfilePic_Tapped(object sender, EventArgs e)
        {
            if (userProfileEntity != null)
            {
                App.OpenPhotoViewer(userProfileEntity.ImgUrl, true);
            }
        }

        /// <summary>
        /// Replaces the truncated about text with the full text and clears the "more" label; with
        /// no about text the tap does nothing.
        /// </summary>
        private void OpenMore_Tapped(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_fullAbout))
            {

                LblAbout.Text = _fullAbout;
                LblMore.Text = "";
            }
        }
    }
}

/*
 * Shows a paged list of followers for the user held in App.CurrentTargetedUserId, and lets a tap
 * on a row open that follower's profile. The first appearance shows the refresh indicator and
 * loads page one. When the last loaded item scrolls into view, the next page is requested. Each
 * page is fetched on a background task, filtered against IDs already shown, then appended on the
 * main thread, which also records the new last ID.
 */
using App5.ViewModelOperations;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserFollowersControl : ContentPage
    {
        /// <summary>
        /// Makes only the first OnAppearing start a load, so coming back from a pushed profile page
        /// does not reload the list.
        /// </summary>
        private bool _firstLoaded = true;
        private System.Collections.ObjectModel.ObservableCollection<UserFollower> _userFollowers;
        private List<Guid> loadedIds;
        /// <summary>
        /// ID of the most recently appended follower; when that item appears, the next page is
        /// loaded.
        /// </summary>
        private Guid _lastId;
        private bool _noMoreItems;
        /// <summary>
        /// Page number for the next request; it starts at 1 and advances on every request, even one
        /// that fails.
        /// </summary>
        private int _pageNo;

        public UserFollowersControl()
        {
            try
            {
                InitializeComponent();
                _userFollowers = new System.Collections.ObjectModel.ObservableCollection<UserFollower>();
                loadedIds = new List<Guid>();
                lvUsers.ItemsSource = _userFollowers;
                lvUsers.ItemAppearing += LvUsers_ItemAppearing;
                _pageNo = 1;
            }
            catch (Exception ex)
            {
            }
        }

        protected override void OnAppearing()
        {
            if (_firstLoaded)
            {
                _firstLoaded = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    lvUsers.IsRefreshing = true;
                });
                LoadUsers();
            }
        }

        private void LvUsers_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (_noMoreItems)
                    return;

                // Only the appearance of the last appended item triggers paging. For example, if
                // page 1 ends with follower X, scrolling X into view requests page 2.
                if (((SharedModel.UserFollower)e.Item).ID == _lastId)
                {
                    LoadUsers();
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void LoadUsers()
        {
            Task.Run(async() =>
            {
                try
                {
                // The post-increment sends the current page number and advances it before the
                // response arrives.
                var result = await UsersOperations.Instance.GetUseFollowers(App.CurrentTargetedUserId, _pageNo++);
                
                // Drops followers already in the list, so overlapping pages do not add duplicate
                // rows; a null result stays null and adds nothing.
                result = result?.Where(a => !loadedIds.Contains(a.ID)).ToList();
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The indicator is cleared whether or not the page brought new items.
                    lvUsers.IsRefreshing = false;
                });
                if (result != null && result.Any())
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        for (int i = 0; i < result.Count; i++)
                        {
                            var userFollower = result[i];
                            _userFollowers.Add(userFollower);
                            // After the loop this holds the final item of the batch, which becomes
                            // the trigger for the next page.
                            _lastId = userFollower.ID;
                            loadedIds.Add(userFollower.ID);
                        }
                    }
                    );
                }
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        lvUsers.IsRefreshing = false;
                    });
                }
            });
        }
        private void OnProfileClicked(object sender, EventArgs e)
        {
            try
            {
                var cell = (ViewCell)sender;
                var user = cell.BindingContext as UserFollower;
                if (user != null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            // Replaces the app-wide target user with the tapped follower before
                            // the profile page is pushed.
                            App.CurrentTargetedUserName = user.Name;
                            App.CurrentTargetedUserId = user.ID.ToString();
                            this.Navigation.PushAsync(new ProfileTabbedPage());
                        }
                        catch (Exception ex)
                        {

                        }
                    });
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}

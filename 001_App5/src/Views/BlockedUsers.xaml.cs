/*
 * Shows the current user's blocked users in a pull-to-refresh list, loaded one page at a time.
 * Appearing and ReloadContent set the refresh view to refreshing, and the Refreshing handler swaps
 * in a new collection, resets the page counter and calls LoadUsers. LoadUsers fetches a page on
 * the main thread, appends it and ends the refresh.
 */
using SharedModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlockedUsers : ContentPage
    {
        ObservableCollection<UserFollower> _userFollowers = null;
        /// <summary>
        /// Page index for the next fetch. The post-increment in LoadUsers requests the current
        /// value and then advances, so after a refresh resets it to 1, calls request pages 1, 2, 3
        /// and so on.
        /// </summary>
        int _pageNo = 0;
        public BlockedUsers()
        {
            InitializeComponent();
            _userFollowers = new ObservableCollection<UserFollower>();
            this.lvUsers.ItemsSource = _userFollowers;
        }

        protected override void OnAppearing()
        {
            PagesInstances.CurrentPage = this;
            this.RView.IsRefreshing = true;
        }
        protected override void OnDisappearing()
        {
            PagesInstances.CurrentPage = null;
        }

        public void LoadUsers()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var _users = await ViewModelOperations.UsersOperations.Instance.GetBlockedUsers(App.CurrentUserId, _pageNo++);
                if (_users != null && _users.Any())
                {
                    for (int i = 0; i < _users.Count; i++)
                    {
                        var _item = _users[i];
                        _userFollowers.Add(_item);
                    }
                }
                else
                {
                    // A null or empty page clears the whole list, including rows from earlier
                    // pages.
                    this._userFollowers.Clear();
                }
                this.RView.IsRefreshing = false;
            });

        }
        public void ReloadContent()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                this.RView.IsRefreshing = true;
            });
        }
        #region Helper
        private void RView_Refreshing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The swap is queued on the main thread before LoadUsers queues its own work, so
                // new rows go into the fresh collection.
                _userFollowers = new ObservableCollection<UserFollower>();
                this.lvUsers.ItemsSource = _userFollowers;
            });
            _pageNo = 1;
            LoadUsers();
        }
        #endregion
    }
}

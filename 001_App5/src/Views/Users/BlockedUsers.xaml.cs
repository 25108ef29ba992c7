/*
 * Shows a paged list of UserFollower records for App.CurrentTargetedUserId, fetched through
 * UsersOperations.Instance.GetUseFollowers, with one page kept ahead. On first appearance
 * LoadUsers shows one page and stores the next in _tempFollowers. When the list shows the item
 * whose ID equals _lastId, LoadTempUsers moves that stored page into view and fetches another.
 * Tapping a row sets the app's targeted user and opens ProfileTabbedPage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using App5.ViewModelOperations;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlockedUsers : ContentPage
    {
        /// <summary>
        /// Bound to lvUsers; items are added only inside BeginInvokeOnMainThread.
        /// </summary>
        private ObservableCollection<UserFollower> _userFollowers;
        /// <summary>
        /// The prefetched next page; while it is empty, scrolling adds nothing.
        /// </summary>
        private List<UserFollower> _tempFollowers;
        /// <summary>
        /// ID of the last item added; when that row appears, the next page is appended.
        /// </summary>
        private Guid _lastId;
        /// <summary>
        /// Each fetch uses the current value and then increments it: LoadUsers requests pages 0 and
        /// 1, the first LoadTempUsers requests 2.
        /// </summary>
        private int _pageNo;
        private bool _firstLoaded = true;
        public BlockedUsers ()
        {
            try
            {
                InitializeComponent ();
                _userFollowers = new ObservableCollection<UserFollower>();
                _tempFollowers = new List<UserFollower>();
                lvUsers.ItemsSource = _userFollowers;
                lvUsers.ItemAppearing += LvUsers_ItemAppearing;
                _pageNo = 0;
            }
            catch (Exception)
            {
            }
        }

        protected override void OnAppearing()
        {
            // Later appearances, such as returning from a profile, keep the loaded list.
            if (_firstLoaded)
            {
                _firstLoaded = false;
                LoadUsers();
            }
        }

        private void LvUsers_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                
                if (!_tempFollowers.Any())
                {
                    return;
                }

                var cu = ((UserFollower)e.Item);
                if (cu.ID == _lastId)
                {
                    LoadTempUsers();
                }

            }
            catch (Exception)
            {
            }
        }

        public void LoadUsers()
        {
            Task.Run(async () =>
            {
                   var users = await UsersOperations.Instance.GetUseFollowers(App.CurrentTargetedUserId, 
                       _pageNo++);

                // Hides the loading indicator even when the first page is empty.
                Device.BeginInvokeOnMainThread(() =>
                {
                    IndLoading.IsVisible = false;
                });
                if (users != null && users.Any())
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        for (var i = 0; i < users.Count; i++)
                        {
                            var cItem = users[i];
                            _userFollowers.Add(cItem);
                            _lastId = cItem.ID;
                        }
                    });
                    // Runs only after a non-empty first page.
                    _tempFollowers = await UsersOperations.Instance.GetUseFollowers(App.CurrentTargetedUserId,
                        _pageNo++);
                }

            });
        }

        public void LoadTempUsers()
        {
            if (!_tempFollowers.Any())
            {
                return;
            }

            // Takes the prefetched page and gives the next prefetch a fresh buffer.
            var page = _tempFollowers;
            _tempFollowers = new List<UserFollower>();
            Device.BeginInvokeOnMainThread(() =>
            {
                for (var i = 0; i < page.Count; i++)
                {
                    var cItem = page[i];
                    // An ID already shown is skipped, so it appears once.
                    if (_userFollowers.Any(a => a.ID == cItem.ID))
                    {
                        continue;
                    }
                    _userFollowers.Add(cItem);
                    _lastId = cItem.ID;
                }

                page.Clear();
            });


            // Captured before the task starts, so the request keeps this number while _pageNo
            // moves on.
            var pageNo = _pageNo++;
            Task.Run(async () =>
            {
                _tempFollowers = await UsersOperations.Instance.GetUseFollowers(App.CurrentTargetedUserId,
                    pageNo);
                _firstLoaded = false;
            });
        }

        private void OnProfileClicked(object sender, EventArgs e)
        { var item = (ViewCell)sender;
            if (item.BindingContext is UserFollower cUser)
            Device.BeginInvokeOnMainThread(() => {

                App.CurrentTargetedUserName = cUser.Name;
                // Stored as a string before the profile page is pushed.
                App.CurrentTargetedUserId = cUser.ID.ToString();


                Navigation.PushAsync(new ProfileTabbedPage(), true);
            });

        }
    }
}

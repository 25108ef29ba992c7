/*
 * Shows a paged list of one user's followers, with the user's id and name taken from the "id" and
 * "name" navigation query parameters. The first appearance creates the collection, binds it to the
 * list view, hooks item appearance and requests page 1. Later appearances only reset the title.
 * Each page is fetched on a background task, filtered against ids already shown, and appended on
 * the main thread. When the last appended row scrolls into view, the next page is requested.
 */
using App5.ViewModelOperations;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(UserId), "id")]
    [QueryProperty(nameof(UserName), "name")]
    public partial class UserFollowers : ContentPage
    {
        /// <summary>
        /// Cleared by the first load, so returning to the page keeps the loaded list and the paging
        /// position.
        /// </summary>
        private bool _firstLoaded = true;
        private ObservableCollection<UserFollower> _userFollowers;
        private List<Guid> loadedIds;
        public string UserId { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// ID of the most recently appended follower; its row appearing triggers the next page.
        /// </summary>
        private Guid _lastId;
        private bool _noMoreItems;
        private int _pageNo;

        public UserFollowers()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            LoadUserFollowers();
        }
        private void LoadUserFollowers()
        {
            try
            {
                Title = UserName + " Followers";
                if (_firstLoaded)
                {
                    _firstLoaded = false;
                    _userFollowers = new ObservableCollection<UserFollower>();
                    loadedIds = new List<Guid>();
                    lvUsers.ItemsSource = _userFollowers;
                    // Attached inside the first-load block only, so repeat appearances never add a
                    // second handler.
                    lvUsers.ItemAppearing += LvUsers_ItemAppearing;
                    _pageNo = 1;
                    Device.BeginInvokeOnMainThread(() =>
                        {
                            lvUsers.IsRefreshing = true;
                        });
                    LoadUsers();
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void LvUsers_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {

                if (_noMoreItems)
                {
                    return;
                }
                // Only the last row triggers a load: with 20 rows loaded, row 20 appearing
                // requests the next page.
                if (((UserFollower)e.Item).ID == _lastId)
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
            _ = Task.Run(async () =>
            {
                // The post-increment sends the current page and then advances it, so calls ask for
                // pages 1, 2, 3 and so on.
                var result = await UsersOperations.Instance.GetUseFollowers(UserId, _pageNo++);
                // Removes followers already shown so overlapping pages add no duplicates; a null
                // result stays null.
                result = result?.Where(a => !loadedIds.Contains(a.ID)).ToList();
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The refresh indicator is cleared even when the page brings nothing new.
                    lvUsers.IsRefreshing = false;
                });
                if (result != null && result.Any())
                {

                    // The collection is bound to the list view, so it is changed on the main
                    // thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        for (int i = 0; i < result.Count; i++)
                        {
                            var item = result[i];
                            _userFollowers.Add(item);
                            _lastId = item.ID;
                            loadedIds.Add(item.ID);
                        }
                    });
                }
            });
        }

        private void OnProfileClicked(object sender, EventArgs e)
        {
            try
            {

                var viewCell = (ViewCell)sender;
                if (viewCell.BindingContext is UserFollower user)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                         {
                             // The name is trimmed and the id passed as a string.
                             await App.OpenUserProfile(user.Name.Trim(), user.ID.ToString());
                         });
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}

/*
 * Shows a paged list of top users. The constructor resets the shared search filters to a top-users
 * search with no cursor and starts the first load. LoadUsers posts those filters to
 * users/SearchV3, drops users already shown, appends the rest to the collection bound to LvUsers
 * and moves the LastActiveTime cursor forward. The scroll handlers call LoadUsers again once
 * _isLoading is clear. Tap and selection handlers open the chosen user's profile.
 */
using App5.ViewModelOperations;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopUsers : ContentPage
    {
        ObservableCollection<SearchUsersThreeOptions_Result> _usersDataSource;
        bool _isLoading;
        bool noMore;
        /// <summary>
        /// Holds the UserNo of every user appended so far, so a page that repeats users already
        /// shown adds only the new ones.
        /// </summary>
        List<int> _loadedIds;
        public TopUsers()
        {
            try
            {
                InitializeComponent();
                _loadedIds = new List<int>();
                _usersDataSource = new ObservableCollection<SearchUsersThreeOptions_Result>();
                LvUsers.ItemsSource = _usersDataSource;
                // Clearing the cursor means the first request sends no LastActiveTime, so paging
                // starts over each time this page is built.
                App.CurrentSearchFilters.LastActiveTime = null;
                App.CurrentSearchFilters.SearchType = SearchType.TopUsers;


                LoadUsers();
                Device.BeginInvokeOnMainThread(() =>
                {
                    App.NativeAdsManager.ShowFullPageAd();
                });
            }
            catch (Exception ex)
            {

            }
        }

        public void LoadUsers(bool loadingMore = false) 
        {
            // The request and every change to the bound collection run inside a main-thread
            // callback, so this method returns before any users arrive.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var sres = await LanberaApiClient.Instance.PostRequest<SearchFilters, List<SearchUsersThreeOptions_Result>>("users/SearchV3", App.CurrentSearchFilters, false);

                    // For example, if 20 users come back and 3 of their UserNo values are already
                    // in _loadedIds, 17 remain.
                    sres = sres.Where(a => !_loadedIds.Contains(a.UserNo)).ToList();
                    if (!sres.Any())
                    {
                        // Once set, noMore makes LvUsers_ItemAppearing stop requesting more pages.
                        noMore = true;
                        return;
                    }
                    // The last user's LastActiveTime becomes the cursor for the next request; if
                    // that user's LastActiveTime is T, the next SearchV3 call sends T.
                    App.CurrentSearchFilters.LastActiveTime = sres[sres.Count - 1].LastActiveTime;
                    foreach (var item in sres)
                    {
                        _loadedIds.Add(item.UserNo);
                        _usersDataSource.Add(item);
                    }
                    _isLoading = false;

                }
                catch (Exception ex)
                {
                    _isLoading = false;

                }

            });
            
        }

        private void LvUsers_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var item = LvUsers.SelectedItem as SearchUsersThreeOptions_Result;
                if (item is null)
                {
                    await App.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                    return;
                }

                await App.OpenUserProfile(item.Name.Trim(), item.ID.ToString());
            });
        }

        private void LvUsers_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (noMore || _isLoading) return;
                // The next page loads only when the appearing item's LastActiveTime equals the
                // cursor, which is the last user of the latest page. A non-matching item type
                // makes the cast yield null, and the resulting exception is ignored.
                if ((e.Item as SearchUsersThreeOptions_Result).LastActiveTime
                    == App.CurrentSearchFilters.LastActiveTime)
                {
                    _isLoading = true;
                    LoadUsers(true);
                }
            }
            catch (Exception ex)
            {
            }
        }

        protected override void OnAppearing()
        {

        }

        private void PostTapped(object sender, EventArgs args)
        {
            try
            {
                var ev = args as TappedEventArgs;
                View view;
                // The tapped image or label must carry the user's ID as a Guid string in ClassId.
                // new Guid throws on anything else, and the catch ignores it.
                if (sender.GetType() == typeof(FFImageLoading.Forms.CachedImage))
                    view = sender as FFImageLoading.Forms.CachedImage;
                else
                    view = sender as Label;

                if (view == null)
                {
                    return;
                }

                if (ev.Parameter.ToString() == "ViewProfile")
                {
                    var id = new Guid(view.ClassId);
                    var item = _usersDataSource.FirstOrDefault(a => a.ID == id);
                    if (item is null) return;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await App.OpenUserProfile(item.Name, item.ID.ToString());
                    });
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void LvUsers_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            if (_isLoading) return;
            // _isLoading is set before LoadUsers is called, so further threshold events during a
            // pending request start no second request.
            _isLoading = true;
            LoadUsers(true);
        }
    }
}

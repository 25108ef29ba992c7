/*
 * Shows a paged list of users posted from the shared App.CurrentSearchFilters to "users/SearchV2".
 * The list can be narrowed by gender and picture toggles and by a row of topic chips that set the
 * search type. Every filter change goes through FiltersPopup_FiltersHasUpdated, which bumps
 * _requestVersion, resets the LastActiveTime cursor and the seen-id list, clears the list and
 * calls LoadUsers. LoadUsers posts on a worker task, drops users already shown, moves the cursor
 * to the last result and appends on the main thread. Scroll handlers request further pages,
 * guarded by the two loading flags. A response is dropped if _requestVersion moved since it
 * started.
 */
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
    public partial class SearchUsers : ContentPage
    {
        /// <summary>
        /// Bound as LvUsers.ItemsSource in the constructor; adds and clears are queued onto the
        /// main thread.
        /// </summary>
        private ObservableCollection<sp_SearchUsersDetails_Result> _usersDataSource;
        /// <summary>
        /// Set by the toggle handlers before a filter change and cleared when LoadUsers finishes;
        /// while true, toggles leave the filters alone and paging is skipped.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Set when a page adds no new users; only LvUsers_ItemAppearing reads it, and a filter
        /// change resets it.
        /// </summary>
        private bool noMore = false;
        /// <summary>
        /// UserNo values already appended, used to drop repeats across pages; emptied on every
        /// filter change.
        /// </summary>
        private List<int> _loadedIds;
        /// <summary>
        /// Set by the two paging handlers before they call LoadUsers and cleared with isLoading.
        /// </summary>
        private bool _isloading;
        int counter = 0;
        /// <summary>
        /// Incremented on each filter change; each LoadUsers captures it and discards its result
        /// once it has moved on.
        /// </summary>
        private int _requestVersion;
        public SearchUsers()
        {
            try
            {
                InitializeComponent();
                _usersDataSource = new ObservableCollection<sp_SearchUsersDetails_Result>();
                LvUsers.ItemsSource = _usersDataSource;
                // Runs before the first LoadUsers so the first request has a null cursor and
                // WithPic set to true.
                InitiateInstances();
                InitiateEvents();
                // The id, not the display order, selects the SearchType in UpdateSelectedType; "1"
                // is the chip drawn as selected at start.
                CreateTopicLabel("All", "1");
                CreateTopicLabel("Active Users", "2");
                CreateTopicLabel("Common Interests", "5");
                CreateTopicLabel("Joined Today", "3");
                CreateTopicLabel("TOP Users", "4");
                CreateTopicLabel("Social Accounts", "6");
                LoadUsers();
                Device.BeginInvokeOnMainThread(() =>
                {
                    App.NativeAdsManager.ShowFullPageAd();
                });
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// First loads and further pages send the same request; which page comes back depends only
        /// on the LastActiveTime cursor in the shared filters.
        /// </summary>
        public void LoadUsers(bool loadingMore = false)
        {
            // Captured before the task starts, so a filter change during the await leaves version
            // behind _requestVersion.
            var version = _requestVersion;
            Task.Run(async () =>
            {
                try
                {

                    var userList = await ViewModelOperations.LanberaApiClient.Instance.PostRequest<SearchFilters, List<sp_SearchUsersDetails_Result>>("users/SearchV2", App.CurrentSearchFilters);
                    if (version != _requestVersion)
                    {
                        return;
                    }
                    // If the page holds UserNo 7, 8 and 9 and 8 is already in _loadedIds, only 7
                    // and 9 remain.
                    userList = userList.Where(a => !_loadedIds.Contains(a.UserNo)).ToList();
                    // The check is on the filtered list, so a page made only of repeats sets
                    // noMore even though the server returned rows.
                    if (userList.Any())
                    {
                        // The next request sends this time as the cursor, e.g. the LastActiveTime
                        // of user 9 above.
                        App.CurrentSearchFilters.LastActiveTime = userList[userList.Count - 1].LastActiveTime;
                    }
                    else
                    {
                        noMore = true;
                    }
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Checked again because a filter change can run between queuing and
                        // running, and its Clear must not be followed by stale adds.
                        if (version != _requestVersion)
                        {
                            return;
                        }
                        foreach (var user in userList)
                        {
                            _loadedIds.Add(user.UserNo);
                            _usersDataSource.Add(user);
                        }

                    });
                    // Both flags are cleared when the adds are queued, not after they run. A
                    // request superseded by a filter change leaves them to the newer request.
                    isLoading = false;
                    _isloading = false;
                }
                catch (Exception ex)
                {
                    // A failed request from an older version leaves the flags to the newer
                    // request.
                    if (version == _requestVersion)
                    {
                        isLoading = false;
                        _isloading = false;
                    }
                }
            });


        }


        /// <summary>
        /// Called directly by the toggles and chips. The version bump comes first so in-flight
        /// responses are discarded; the Clear is queued before any adds the new LoadUsers queues.
        /// </summary>
        private void FiltersPopup_FiltersHasUpdated(SearchFilters selectedFilters)
        {
            _requestVersion++;
            _loadedIds.Clear();
            // A null cursor makes the next request start from the first page.
            App.CurrentSearchFilters.LastActiveTime= new DateTime?();
            noMore = false;
            Device.BeginInvokeOnMainThread(() =>
            {
                _usersDataSource.Clear();
            });

            LoadUsers();
        }

        private void InitiateInstances()
        {
            App.CurrentSearchFilters.LastActiveTime = new DateTime?();
            App.CurrentSearchFilters.WithPic = true;
            _loadedIds = new List<int>();
        }

        private void InitiateEvents()
        {
        }
        /// <summary>
        /// Reads LvUsers.SelectedItem rather than the event args; with nothing selected it shows an
        /// alert instead of opening a profile.
        /// </summary>
        private void LvUsers_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {

                var selectedUser = LvUsers.SelectedItem as sp_SearchUsersDetails_Result;
                if (selectedUser == null)
                {
                    await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                    return;
                }
                await App.OpenUserProfile(selectedUser.Name.Trim(), selectedUser.ID.ToString());


            });

        }

        private void LvUsers_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {

                // Only this paging path consults noMore.
                if (noMore)
                {
                    return;
                }
                if (isLoading || _isloading)
                {
                    return;
                }
                // The card whose LastActiveTime equals the cursor is the last one loaded, so
                // seeing it triggers the next page. This checks both flags and sets _isloading,
                // the flag LvUsers_RemainingItemsThresholdReached also sets.
                if ((e.Item as sp_SearchUsersDetails_Result).LastActiveTime == App.CurrentSearchFilters.LastActiveTime)
                {
                    _isloading = true;
                    LoadUsers(true);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnAppearing()
        {


        }



        /// <summary>
        /// Turning females on turns males off. Its Toggled handler is queued too and does nothing
        /// while isLoading is true, as it is once this handler sets it below.
        /// </summary>
        private void CBoxFemales_Toggled(object sender, ToggledEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (cBoxFemales.IsToggled)
                {
                    cBoxMales.IsToggled = false;
                }
                // All three switch states are copied, not only the one that changed, so the
                // filters match the screen after either handler.
                if (isLoading == false)
                {
                    isLoading = true;
                    App.CurrentSearchFilters.OnlyFemale = cBoxFemales.IsToggled;
                    App.CurrentSearchFilters.OnlyMale = cBoxMales.IsToggled;
                    App.CurrentSearchFilters.WithPic = cBoxWithPic.IsToggled;

                    FiltersPopup_FiltersHasUpdated(App.CurrentSearchFilters);
                }
            });
        }

        /// <summary>
        /// Mirror of CBoxFemales_Toggled with males and females swapped.
        /// </summary>
        private void CBoxMales_Toggled(object sender, ToggledEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (cBoxMales.IsToggled)
                {
                    cBoxFemales.IsToggled = false;
                }
                if (isLoading == false)
                {
                    isLoading = true;
                    App.CurrentSearchFilters.OnlyFemale = cBoxFemales.IsToggled;
                    App.CurrentSearchFilters.OnlyMale = cBoxMales.IsToggled;
                    App.CurrentSearchFilters.WithPic = cBoxWithPic.IsToggled;

                    FiltersPopup_FiltersHasUpdated(App.CurrentSearchFilters);
                }
            });
        }
        /// <summary>
        /// Same copy-and-reload step without the mutual exclusion.
        /// </summary>
        private void CBoxHasPic_Toggled(object sender, ToggledEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (isLoading == false)
                {
                    isLoading = true;
                    App.CurrentSearchFilters.OnlyFemale = cBoxFemales.IsToggled;
                    App.CurrentSearchFilters.OnlyMale = cBoxMales.IsToggled;
                    App.CurrentSearchFilters.WithPic = cBoxWithPic.IsToggled;

                    FiltersPopup_FiltersHasUpdated(App.CurrentSearchFilters);
                }
            });
        }

        /// <summary>
        /// The id goes into ClassId on both label and frame; UpdateSelectedType finds the chip to
        /// highlight by the frame's ClassId.
        /// </summary>
        private void CreateTopicLabel(string name, string id)
        {
            var lbl = new Label() { Text = name, ClassId = id, FontSize = 12, VerticalOptions = LayoutOptions.Center, VerticalTextAlignment = TextAlignment.Center, TextColor = id == "1" ? Color.White : Color.Gray, HorizontalTextAlignment = TextAlignment.Center };
            var container = new Frame() { Content = lbl, ClassId = id, BackgroundColor = id == "1" ? Color.Gray : Color.White, CornerRadius = 10, Padding = new Thickness(10, 5), Margin = new Thickness(5), HeightRequest = 35 };
            var gesture = new TapGestureRecognizer();
            gesture.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
               {
                   UpdateSelectedType(id);
               });
            };
            container.GestureRecognizers.Add(gesture);
            LayoutUserTopics.Children.Add(container);
        }

        /// <summary>
        /// Does not check the loading flags. An unknown id leaves SearchType unchanged, and tapping
        /// the selected chip still repaints and reloads.
        /// </summary>
        private void UpdateSelectedType(string id)
        {
            switch (id)
            {
                case "1":
                    {
                        App.CurrentSearchFilters.SearchType = SharedModel.SearchType.All;
                    }
                    break;
                case "2":
                    {
                        App.CurrentSearchFilters.SearchType = SharedModel.SearchType.Active;
                    }
                    break;
                case "3":
                    {
                        App.CurrentSearchFilters.SearchType = SharedModel.SearchType.Joined;
                    }
                    break;
                case "4":
                    {
                        App.CurrentSearchFilters.SearchType = SharedModel.SearchType.Top;
                    }
                    break;
                case "5":
                    {
                        App.CurrentSearchFilters.SearchType = SharedModel.SearchType.Interests;
                    }
                    break;
                case "6":
                    {
                        App.CurrentSearchFilters.SearchType = SharedModel.SearchType.Social;
                    }
                    break;
                default:
                    break;
            }
            // Only Frame children are restyled; the selected one turns gray with white text and
            // the rest white with gray text.
            foreach (var item in LayoutUserTopics.Children)
            {
                if (item is Frame cont)
                {
                    var lbl = cont.Content as Label;
                    if (item.ClassId == id)
                    {
                        cont.BackgroundColor = Color.Gray;
                        lbl.TextColor = Color.White;
                    }
                    else
                    {
                        cont.BackgroundColor = Color.White;
                        lbl.TextColor = Color.Gray;
                    }
                }

            }
            FiltersPopup_FiltersHasUpdated(App.CurrentSearchFilters);
        }
        /// <summary>
        /// Handles taps on a CachedImage or Label whose tap parameter chooses the action; any
        /// exception, such as a ClassId that is not a Guid, is caught.
        /// </summary>
        private void PostTapped(object sender, EventArgs args)
        {
            try
            {
                var tappedEventArgs = args as TappedEventArgs;

                View view;
                // Exact type comparison, so anything other than a CachedImage goes through the
                // Label cast and returns if that yields null.
                if (sender.GetType() == typeof(FFImageLoading.Forms.CachedImage))
                    view = sender as FFImageLoading.Forms.CachedImage;
                else
                    view = sender as Label;

                if (view == default)
                    return;

                var parameter = tappedEventArgs.Parameter.ToString();
                sp_SearchUsersDetails_Result selectedPost = null;

                switch (parameter)
                {
                    case "ViewPhoto":
                        {
                            if (!string.IsNullOrEmpty(view.ClassId))
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                });
                            }
                            break;
                        }
                    case "ViewProfile":
                        {
                            // The tapped view's ClassId must hold the user's Guid ID, which is
                            // matched against the loaded list.
                            var currentId = new Guid(view.ClassId);
                            selectedPost = _usersDataSource.FirstOrDefault(a => a.ID == currentId);
                            break;
                        }

                    default:
                        break;
                }

                if (selectedPost != default(sp_SearchUsersDetails_Result))
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Opens the profile with IdStr, whereas LvUsers_ItemSelected passes
                        // ID.ToString() and a trimmed name.
                        await App.OpenUserProfile(selectedPost.Name, selectedPost.IdStr);
                    });
                }



            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shares _isloading with LvUsers_ItemAppearing, so only one page request from either
        /// handler runs at a time; noMore is not checked here.
        /// </summary>
        private void LvUsers_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            if (_isloading || isLoading)
            {
                return;
            }
            _isloading = true;
            LoadUsers(true);
        }
    }
}

/*
 * Shows a paged feed of posts that the user switches between using header chips (All, TOP,
 * Selfies, Following, My Interests) or a "TodayMood" message. ReloadPosts resets all feed state,
 * bumps _feedVersion and calls LoadPosts, which fetches the first page in the background and hands
 * it to DisplayPosts on the main thread. LoadTempPosts then prefetches the next page into
 * _tempPosts. When the last post appears, a "LoadMore" tap arrives or the selfies grid nears its
 * end, that buffer is appended and another prefetch starts. Results captured under an older
 * _feedVersion are dropped. Two seconds after construction, a one-off account status check may log
 * the user out.
 */
using App5.Code;
using App5.CustomControls;
using App5.ViewModelOperations;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using App5.Views.Popups;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using SharedModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecentPosts : ContentPage
    {
        /// <summary>
        /// Index of the next page to request; DisplayPosts increments it once per appended batch,
        /// so the prefetch started right after a display asks for the following page.
        /// </summary>
        int pageNo;
        /// <summary>
        /// Prefetched next page, waiting to be appended; replaced wholesale by LoadTempPosts and
        /// emptied after each append.
        /// </summary>
        List<RecentMoodVM> _tempPosts;
        /// <summary>
        /// The collection bound to whichever list is visible, holding the posts plus one trailing
        /// footer item.
        /// </summary>
        ObservableCollection<RecentMoodVM> _allPosts;
        /// <summary>
        /// Ids of posts already appended, used by DisplayPosts to filter repeats.
        /// </summary>
        List<string> postsIds;
        StickersPage _stickersPopup;
        public PostType _currentPostType;
        public string _currentTopicId;
        /// <summary>
        /// Id of the last real post appended; when that item scrolls into view,
        /// LvPosts_ItemAppearing appends the buffered page.
        /// </summary>
        string _lastIdAdded = null;
        HomeOptionsPopup options;
        /// <summary>
        /// Counts selfies threshold events; only every tenth one appends a page.
        /// </summary>
        int counter = 0;
        bool _newLoading = true;
        /// <summary>
        /// Incremented on each reload; background fetches capture it and discard their result if it
        /// has changed, so a slow response for an old chip cannot land in the new feed.
        /// </summary>
        int _feedVersion = 0;
        public RecentPosts()
        {
            try
            {
                InitializeComponent();
                Title = "Recent";
                _currentTopicId = String.Empty;
                _currentPostType = PostType.All;

                // Only this constructor binds the shared view model and registers the page in
                // PagesInstances; the topic constructor does neither.
                BindingContext = App.CurrentContentViewModel;
                PagesInstances.CurrentRecentPosts = this;
                InitializePage();
                // Returning false makes the timer fire once, two seconds after construction.
                Device.StartTimer(new TimeSpan(0, 0, 2), () => { CheckUserStatus(); return false; });
            }
            catch (Exception ex)
            {
            }
        }

        public void UpdateActionButtonColor()
        {
            // Set from outside the page; ResetActionButtonColor and Options_OptionsAreClosed
            // restore the other colour.
            FrameActionButton.BackgroundColor = Color.FromHex("#ff7469");
        }

        public void ResetActionButtonColor()
        {
            FrameActionButton.BackgroundColor = Color.FromHex("#ffd622");
        }

        private void CheckReview()
        {
            try
            {
                // The cast throws if the stored value is not a bool; the catch below then skips
                // the prompt.
                var rated = (bool?)AppProperties.GetAppProperty("Rated");
                if (rated == null || rated == false)
                {
                    //Waiting 3 days
                    var app = (DateTime?)AppProperties.GetAppProperty("JoinDate");
                    // Days counts whole days, so "> 2" needs at least three full days: joined 2
                    // days 23 hours ago gives Days = 2 and no popup.
                    if (app != null && (DateTime.Now - app.Value).Days > 2)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await PopupNavigation.Instance.PushAsync(new RateUsPopup());
                        });
                    }
                }
            }
            catch
            {

            }
        }

        private void CheckUserStatus()
        {
            // The status call runs off the UI thread, and the alerts and navigation are marshalled
            // back to the main thread.
            Task.Run(async () =>
            {
                var userStatus = await AppHelper.VerifyUserStatusAsync();

                Device.BeginInvokeOnMainThread(async () =>
                {
                    switch (userStatus)
                    {
                        // Only an Ok status leads on to the rating prompt.
                        case LoginMessages.Ok:
                            CheckReview();
                            break;
                        // Blocked and Deactivated both wipe the in-memory and persisted session
                        // values before pushing Login, and differ only in the alert text.
                        case LoginMessages.Blocked:
                            await DisplayAlert("Login Failed!!", "Your account has been blocked.", "See You!");
                            App.CurrentUserName = null;
                            App.CurrentUserId = null;
                            Application.Current.Properties["UserName"] = null;
                            Application.Current.Properties["UserId"] = null;
                            Application.Current.Properties["UserImg"] = String.Empty;
                            Application.Current.Properties["FireBaseToken"] = null;
                            Application.Current.Properties["LastTimeTokenUpdated"] = DateTime.MinValue;
                            await Navigation.PushAsync(new Login());
                            break;
                        case LoginMessages.Deactivated:
                            await DisplayAlert("Login Failed!!", "You have deactivated this account.", "Logout");
                            App.CurrentUserName = null;
                            App.CurrentUserId = null;
                            Application.Current.Properties["UserName"] = null;
                            Application.Current.Properties["UserId"] = null;
                            Application.Current.Properties["UserImg"] = String.Empty;
                            Application.Current.Properties["FireBaseToken"] = null;
                            Application.Current.Properties["LastTimeTokenUpdated"] = DateTime.MinValue;
                            await Navigation.PushAsync(new Login());
                            break;
                        // Only a PasswordChanged status alerts without clearing the session or
                        // navigating.
                        case LoginMessages.PasswordChanged:
                            await DisplayAlert("Error!", "Your password may have been changed. Try to login again.", "OK");
                            break;
                    }
                });
            });
        }

        public RecentPosts(PostType postType, string topicId, string topicName)
        {
            try
            {
                InitializeComponent();
                _currentTopicId = topicId;
                _currentPostType = postType;

                InitializePage();
                Device.StartTimer(new TimeSpan(0, 0, 2), () => { CheckUserStatus(); return false; });
            }
            catch (Exception ex)
            {
            }
        }

        private void InitializePage()
        {
            try
            {
                // Creates fresh feed state and binds LvPosts to the new _allPosts; it does not
                // load posts, which OnAppearing triggers through ReloadPosts.
                postsIds = new List<string>();
                _stickersPopup = new StickersPage();
                _tempPosts = new List<RecentMoodVM>();
                _allPosts = new ObservableCollection<RecentMoodVM>();
                options = new HomeOptionsPopup();
                // Subscribed once per page instance, so the rotate-back animation runs once per
                // popup close.
                options.OptionsAreClosed += Options_OptionsAreClosed;
                LvPosts.ItemsSource = _allPosts;

                pageNo = 0;

                InitiaizeEvents();
                LoadHeaderOptions();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Undoes the tap handler's +45 degree rotation with a relative -45, returning the button
        /// to its starting angle.
        /// </summary>
        private void Options_OptionsAreClosed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                FrameActionButton.BackgroundColor = Color.FromHex("#ffd622");
                await FrameActionButton.RelRotateTo(-45, 200);
            });
        }

        private void InitiaizeEvents()
        {
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += async (s, e) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The push is not awaited, so the rotation starts while the popup is opening.
                    PopupNavigation.Instance.PushAsync(options);
                    await FrameActionButton.RelRotateTo(45, 200);
                });
            };
            FrameActionButton.GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Returning true after a pop stops the platform's default back handling from running as
        /// well; with nothing to pop, it runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Navigation.NavigationStack.Count > 1)
            {
                Navigation.PopAsync();
                return true;
            }

            if (Navigation.ModalStack.Any())
            {
                Navigation.PopModalAsync();
                return true;
            }

            return false;
        }

        private void LvPosts_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                // With no prefetched page there is nothing to append, for example at the end of
                // the feed or before the prefetch returns.
                if (!_tempPosts.Any())
                {
                    return;
                }

                // Footer items carry no post id of their own, so only the last real post triggers
                // the append.
                if (((RecentMoodVM)e.Item).Id == _lastIdAdded)
                {
                    DisplayPosts(_tempPosts);
                    _tempPosts.Clear();
                    LoadTempPosts(_currentPostType);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void ReloadPosts(string id)
        {
            // Bumped first so any fetch still running for the previous chip sees a different
            // version and drops its result.
            _feedVersion++;
            postsIds.Clear();
            _tempPosts.Clear();
            _allPosts.Clear();
            // Both lists are detached and only the visible one is rebound below.
            LvSelfies.ItemsSource = null;
            LvPosts.ItemsSource = null;

            pageNo = 0;

            // Ids "1"-"9" are fixed chip or message codes; any other value is treated as a topic
            // id for a Topic feed.
            switch (id)
            {
                case "1":
                    _currentPostType = PostType.All;
                    _currentTopicId = null;
                    break;
                case "2":
                    _currentPostType = PostType.Top;
                    _currentTopicId = null;
                    break;
                case "3":
                    _currentPostType = PostType.Follower;
                    _currentTopicId = null;
                    break;
                case "4":
                    _currentPostType = PostType.Mood;
                    // If no mood is set, the previous topic id stays in use.
                    if (!string.IsNullOrEmpty(App.CurrentContentViewModel.CurrentMood))
                        _currentTopicId = App.CurrentContentViewModel.CurrentMood;
                    break;
                // Ids "5", "6", "8" and "9" keep whatever topic id is already set.
                case "5":
                    _currentPostType = PostType.Mood;
                    break;
                case "6":
                    _currentPostType = PostType.Topic;
                    break;
                case "8":
                    _currentPostType = PostType.Selfies;
                    break;
                case "9":
                    _currentPostType = PostType.SameUserInterest;
                    break;
                default:
                    _currentPostType = PostType.Topic;
                    _currentTopicId = id;
                    break;
            }

            if (id == "8")
            {
                LvPosts.IsVisible = false;
                LvSelfies.IsVisible = true;
                LvSelfies.ItemsSource = _allPosts;
            }
            else
            {
                LvPosts.IsVisible = true;
                LvSelfies.IsVisible = false;
                LvPosts.ItemsSource = _allPosts;
            }

            // Casts every header child to a Frame holding a Label, so the header must contain only
            // chips built by CreateTopicLabel.
            foreach (var item in LayoutUserTopics.Children)
            {
                var frame = (Frame)item;
                var label = (Label)frame.Content;

                // Highlights the chip whose ClassId matches id; for a topic id no chip matches and
                // all are shown unselected.
                if (item.ClassId == id)
                {
                    frame.BackgroundColor = Color.Gray;
                    label.TextColor = Color.White;
                }
                else
                {
                    frame.BackgroundColor = Color.White;
                    label.TextColor = Color.Gray;
                }
            }

            LoadPosts(_currentPostType);
        }

        private void LoadPosts(PostType postType)
        {
            // Queued to the main thread, so the clear may run after the checks below when
            // LoadPosts is called from a background thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                FrmEmptyData.IsVisible = false;
                if (postType != PostType.Selfies)
                    LvPosts.IsVisible = true;
                _allPosts.Clear();
            });

            // When called from ReloadPosts the buffer was already emptied, so this branch is
            // skipped and a fresh fetch runs.
            if (_tempPosts.Any())
            {
                // A buffered page is shown directly only into an empty list, which saves a network
                // call; otherwise it is discarded and page pageNo is fetched again.
                if (!_allPosts.Any())
                {
                    DisplayPosts(_tempPosts);
                    _tempPosts.Clear();
                    LoadTempPosts(postType);
                    return;
                }
                else
                {
                    _tempPosts.Clear();
                }
            }

            var result = new List<RecentMoodVM>();
            // Captured before the background work so the display step can tell whether a reload
            // happened meanwhile.
            var version = _feedVersion;
            Task.Run(async () =>
            {
                if (postType == PostType.Top)
                {
                    // The TOP feed passes no page number, so each call asks for the same set.
                    result = await PostsOperations.Instance.GetTopPosts(App.CurrentUserName, _currentTopicId,
                        _currentPostType);
                }
                else if (postType == PostType.Targeted)
                {
                    // Targeted posts are requested as PostType.All filtered by
                    // App.CurrentTargetedUserId.
                    result = await PostsOperations.Instance.GetRecentPosts(pageNo, App.CurrentUserName,
                        _currentTopicId, PostType.All, App.CurrentTargetedUserId, false);
                }
                else if (postType == PostType.Follower)
                {
                    result = await PostsOperations.Instance.GetFollowingPosts(pageNo, App.CurrentUserName,
                        App.CurrentUserId);
                }
                else if (postType == PostType.Selfies)
                {
                    result = await PostsOperations.Instance.GetSelfiesPosts(pageNo, App.CurrentUserName,
                        App.CurrentUserId);
                }
                else if (postType == PostType.SameUserInterest)
                {
                    result = await PostsOperations.Instance.GetSameInterestsPosts(pageNo, App.CurrentUserName,
                        App.CurrentUserId);
                }
                else if (postType == PostType.All || postType == PostType.Mood || postType == PostType.Topic)
                {
                    result = await PostsOperations.Instance.GetRecentPosts(pageNo, App.CurrentUserName,
                        _currentTopicId, _currentPostType, null, postType == PostType.Topic);
                }

                await Task.Run(() =>
                {
                    if (result != null && result.Any())
                    {
                        try
                        {
                            // Display and the next prefetch run in this order so the prefetch
                            // reads the pageNo that DisplayPosts just incremented: page 0 shown,
                            // pageNo becomes 1, page 1 prefetched.
                            Device.BeginInvokeOnMainThread(() => { if (version != _feedVersion) return; DisplayPosts(result); LoadTempPosts(postType); });
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // Of all feeds, only the Following feed shows the empty-data frame for an
                        // empty result; the rest stay as they were.
                        if (_currentPostType == PostType.Follower)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                FrmEmptyData.IsVisible = true;
                                LvPosts.IsVisible = false;
                            });
                        }
                    }
                });
            });
        }

        private void DisplayPosts(List<RecentMoodVM> result)
        {
            // Returns early when every item is already listed, or the batch is empty, leaving the
            // footer and pageNo unchanged.
            if (!result.Any(a => !postsIds.Contains(a.Id.ToString().ToLower())))
            {
                return;
            }

            // Removes the footer left by the previous batch so a single footer ends the list; the
            // Selfies feed skips this removal.
            if (_allPosts.Any() && _currentPostType != PostType.Selfies)
            {
                _allPosts.RemoveAt(_allPosts.Count - 1);
            }

            // Keeps only items whose lower-cased id is not already in postsIds.
            result = result.Where(a => !postsIds.Contains(a.Id.ToString().ToLower())).ToList();

            foreach (var item in result)
            {
                // Ends holding the id of the last item in the batch, which LvPosts_ItemAppearing
                // watches for.
                _lastIdAdded = item.Id.ToString();
                postsIds.Add(_lastIdAdded);
                _allPosts.Add(item);
            }

            // Footer item placed after the posts; its tap parameter "LoadMore" is handled in
            // PostTapped.
            _allPosts.Add(new RecentMoodVM() { IsFooterItem = true });
            pageNo++;
        }

        private void LoadTempPosts(PostType postType)
        {
            var result = new List<RecentMoodVM>();
            // Captured so a result arriving after a reload does not overwrite the new feed's
            // buffer.
            var version = _feedVersion;
            Task.Run(async () =>
            {
                // Request choices match LoadPosts, except that TOP has no case here and leaves the
                // buffer empty, so the TOP feed never pages.
                switch (postType)
                {
                    case PostType.All:
                    case PostType.Mood:
                    case PostType.Topic:
                        result = await PostsOperations.Instance.GetRecentPosts(
                            pageNo, App.CurrentUserName, _currentTopicId, _currentPostType, null,
                            postType == PostType.Topic);
                        break;
                    case PostType.Targeted:
                        result = await PostsOperations.Instance.GetRecentPosts(pageNo,
                            App.CurrentUserName, _currentTopicId, PostType.All, App.CurrentTargetedUserId, false);
                        break;
                    case PostType.Follower:
                        result = await PostsOperations.Instance.GetFollowingPosts(pageNo,
                            App.CurrentUserName, App.CurrentUserId);
                        break;
                    case PostType.Selfies:
                        result = await PostsOperations.Instance.GetSelfiesPosts(pageNo,
                            App.CurrentUserName, App.CurrentUserId);
                        break;
                    case PostType.SameUserInterest:
                        result = await PostsOperations.Instance.GetSameInterestsPosts(
                            pageNo, App.CurrentUserName, App.CurrentUserId);
                        break;
                }

                // Checked after the await, which is when a reload may have happened.
                if (version != _feedVersion)
                {
                    return;
                }

                if (result != null && result.Any())
                {
                    // Assigns a new list instead of filling the old one, so a list already handed
                    // to DisplayPosts is not changed under it.
                    _tempPosts = result;
                }
                else
                {
                    // An empty buffer makes the next append a no-op, which is how the end of a
                    // feed stops paging.
                    _tempPosts = new List<RecentMoodVM>();
                }
            });
        }

        private void LoadHeaderOptions()
        {
            // Chips are added in this order, which is their order on screen.
            Device.BeginInvokeOnMainThread(() =>
            {
                CreateTopicLabel("All", "1");
                CreateTopicLabel("TOP", "2");
                CreateTopicLabel("Selfies", "8");
                CreateTopicLabel("Following", "3");
                CreateTopicLabel("My Interests", "9");
            });
        }

        private void CreateTopicLabel(string name, string id)
        {
            var lbl = new Label()
            {
                Text = name,
                ClassId = id,
                TextColor = id == "1" ? Color.White : Color.Gray,
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "DMSans-Regular.ttf#DM Sans",
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            var frm = new Frame()
            {
                Content = lbl,
                ClassId = id,
                BackgroundColor = id == "1" ? Color.Gray : Color.White,
                CornerRadius = 10,
                Padding = new Thickness(10, 5, 10, 5),
                Margin = new Thickness(5),
                HeightRequest = 35
            };

            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                // The chip's id is what ReloadPosts switches on.
                Device.BeginInvokeOnMainThread(() => { ReloadPosts(id); });
            };

            frm.GestureRecognizers.Add(tapGestureRecognizer);
            LayoutUserTopics.Children.Add(frm);
        }

        public string GetThumbImage(string url)
        {
            try
            {
                var uri = new Uri(url);
                var query = HttpUtility.ParseQueryString(uri.Query);

                var videoId = string.Empty;

                if (query.AllKeys.Contains("v"))
                {
                    videoId = query["v"];
                }
                else
                {
                    videoId = uri.Segments.Last();
                }

                // An empty id yields an empty string instead of a broken thumbnail URL.
                if (string.IsNullOrEmpty(videoId))
                    return "";

                return "http://img.youtube.com/vi/" + videoId + "/maxresdefault.jpg";
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        protected override void OnAppearing()
        {
            // Subscribed on every appearance and removed in OnDisappearing, keeping a single
            // subscription while the page is shown.
            MessagingCenter.Subscribe<Application, string>(this, "TodayMood", (arg1, arg2) =>
            {
                // Id "4" switches to the Mood feed using the view model's current mood.
                Device.BeginInvokeOnMainThread(() => { ReloadPosts("4"); });
            });

            // Returning from a photo view keeps the current feed and scroll state; any other
            // appearance reloads the All feed from scratch.
            if (!AppHelper.IsShowingPhoto)
            {
                Device.BeginInvokeOnMainThread(() => { ReloadPosts("1"); });
            }

            // Cleared so the next appearance reloads again unless the flag is set anew.
            AppHelper.IsShowingPhoto = false;
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<Application, string>(this, "TodayMood");
        }

        private void PostTapped(object sender, EventArgs args)
        {
            try
            {
                // A missing parameter or non-tap args throw here and are swallowed by the catch.
                var value = (args as TappedEventArgs).Parameter.ToString();
                if (value == "LoadMore")
                {
                    // Same append-then-prefetch sequence as LvPosts_ItemAppearing, triggered from
                    // the footer.
                    DisplayPosts(_tempPosts);
                    _tempPosts.Clear();
                    LoadTempPosts(_currentPostType);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void LvSelfies_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            counter++;
            // The threshold event can fire many times while scrolling, so a page is appended only
            // on every tenth event.
            if (counter == 10)
            {
                counter = 0;
                DisplayPosts(_tempPosts);
                _tempPosts.Clear();
                LoadTempPosts(_currentPostType);
            }
        }


    }
}

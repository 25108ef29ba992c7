/*
 * Shows a paged, filterable feed of posts in the LvPosts list inside the rView RefreshView, plus a
 * strip of recently online users. InitPage does the first load. ReloadPosts only records a new
 * filter and turns the refresh spinner on, while rView_Refreshing resets the paging state and
 * calls LoadPosts with the stored filter. Reaching the end of the list calls LoadPosts again with
 * that filter, and the loadingmore flag keeps those calls from overlapping. _allPosts,
 * _allPostsIDs, _pageNo, _postType and _topicOrMoodID are shared by all these paths, and every UI
 * update is queued onto the main thread with Device.BeginInvokeOnMainThread.
 */
using App5.CustomControls;
using App5.ViewModelOperations;
using FFImageLoading.Svg.Forms;
using Humanizer;
using Newtonsoft.Json;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostsControl : ContentPage
    {
        /// <summary>
        /// Backing list bound to LvPosts. It holds fetched posts plus placeholder rows (greeting,
        /// ad, rules warning) that are told apart by their boolean flags. A refresh replaces the
        /// instance rather than clearing it.
        /// </summary>
        private ObservableCollection<PostFinalEntity> _allPosts = null;
        /// <summary>
        /// IDs of posts already appended, used to drop posts that a later page returns again.
        /// Placeholder rows are never recorded here.
        /// </summary>
        private List<Guid> _allPostsIDs = null;

        /// <summary>
        /// Page index for the next request. LoadPosts post-increments it for paged types, so the
        /// first request after a reset asks for page 0.
        /// </summary>
        int _pageNo = 0;
        /// <summary>
        /// Current feed filter, reused by pull-to-refresh and by loading more on scroll.
        /// </summary>
        PostType _postType = PostType.All;
        private string _topicOrMoodID = null;
        /// <summary>
        /// Chip currently highlighted. The sub*_ItemTapped handlers deactivate it before activating
        /// the tapped chip, so it must be set first; InitPage sets it to subAll.
        /// </summary>
        SubcategoryItem _activeCategory = null;

        List<SubcategoryEntity> langs;

        string _currentCode = "En";
        /// <summary>
        /// Set when the remaining-items threshold starts a load. LoadPosts clears it only after a
        /// page actually appends posts.
        /// </summary>
        bool loadingmore = false;
        double x;
        double y;


        bool autoTranslate = false;
        /// <summary>
        /// True while the list shows only MediaType 0 posts in a two-column grid instead of the
        /// single-column list.
        /// </summary>
        bool ViewIsSquares = false;
        public PostsControl()
        {
            // Exceptions from building the page or scheduling InitPage are swallowed, so the page
            // can still appear without a feed.
            try
            {
                InitializeComponent();
                InitPage();
            }
            catch (Exception)
            {
            }
        }
        private void InitPage()
        {
            // The whole setup is queued on the main thread. The ban check runs first: a banned
            // user gets the flag persisted and returns before the page registers itself or loads
            // posts.
            Device.BeginInvokeOnMainThread(async () =>
            {

                if (await AppHelper.VerifyUserStatusAsync() == LoginMessages.UserBanned)
                {
                    App.CurrentDeviceOptions.IsBanned = true;
                    App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.DeviceLocalInfo);
                    return;
                }

                PagesInstances.PostsPage = this;


                // Paging state is reset before the first LoadPosts call, which fetches page 0 of
                // All with no topic or mood.
                _postType = PostType.All;
                _allPostsIDs = new List<Guid>();
                _allPosts = new ObservableCollection<PostFinalEntity>();
                _pageNo = 0;

                _topicOrMoodID = null;
                LoadPosts(_postType);

                CheckUpdates();


                _activeCategory = subAll;

                try
                {
                    // Only admins see the reported-posts chip, which leads to
                    // ReloadPosts(PostType.Reported).
                    if (AppHelper.IsAdmin())
                    {
                        subRepo.IsVisible = true;
                    }
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            //if the user did not rate it yet
                            if (App.CurrentAndroidOptions.Rated == false)
                            {
                                if (App.CurrentAndroidOptions.JoinDate.HasValue)
                                {
                                    // Compares calendar dates, so a join at 23:00 on day D
                                    // qualifies from midnight at the start of D+2. While Rated
                                    // stays false, the popup is pushed on each page init after
                                    // that point.
                                    if (DateTime.Now.Date >= App.CurrentAndroidOptions.JoinDate.Value.Date.AddDays(2))
                                    {

                                        try
                                        {
                                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Popups.RateUsPopup(), true);
                                        }
                                        catch
                                        { }
                                    }
                                }
                                else
                                {
                                    // With no join date yet, the first run records one and
                                    // persists it, so the rating prompt can only appear on a later
                                    // init.
                                    App.CurrentAndroidOptions.JoinDate = DateTime.Now;
                                    App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    });

                }
                catch (Exception)
                {
                }
            });
        }


        /// <summary>
        /// Builds one chip for each of the four main feed types via CreateTopicLabel.
        /// </summary>
        void LoadHeaderOptions()
        {
            CreateTopicLabel("All", PostType.All);
            CreateTopicLabel("TOP", PostType.Top);
            CreateTopicLabel("Following", PostType.Following);
            CreateTopicLabel("My Interests", PostType.SameInterests);
        }

        void CreateTopicLabel(string name, PostType postType)
        {

            // ClassId stores the numeric PostType value. The All chip starts styled as selected
            // (white text on gray) and the others as unselected.
            var lbl = new Label() { Text = name, ClassId = ((int)postType).ToString(), TextColor = postType == PostType.All ? Color.White : Color.Gray, FontSize = 14,HorizontalTextAlignment = TextAlignment.Center, FontFamily = "DMSans-Regular.ttf#DM Sans", 
                                    VerticalOptions = LayoutOptions.Center, VerticalTextAlignment = TextAlignment.Center };

            var mainBox = new Frame() { Content = lbl, ClassId = ((int)postType).ToString(), BackgroundColor = postType == PostType.All ? Color.Gray : Color.White, 
                                        CornerRadius = 10, Padding = new Thickness(10,5,10,5), Margin = new Thickness(5), HeightRequest = 25};

            TapGestureRecognizer tColKeepIndividual = new TapGestureRecognizer();
            // A tap reloads the feed for the chip's type with no topic or mood filter.
            tColKeepIndividual.Tapped += new EventHandler((object s, EventArgs e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
               {
                   ReloadPosts(postType, null);
               });
            });

            mainBox.GestureRecognizers.Add(tColKeepIndividual);
        }

        /// <summary>
        /// Inserts placeholder rows at fixed positions. With posts [A,B,C] at 06:00, the greeting
        /// goes to index 0 giving [G,A,B,C], the ad to index 2 giving [G,A,Ad,B,C], and a due
        /// warning to index 1 giving [G,W,A,Ad,B,C]. Insert at 2 needs at least one real post,
        /// which LoadPosts guarantees by calling this only when the list is non-empty.
        /// </summary>
        void InsertFeedCustomRows()
        {

            if (App.CurrentAndroidOptions == null || _allPosts == null)
                return;

            bool isportrait = false;
            // From hour 5 through hour 8 the greeting row takes slot 0; at any other hour the
            // new-year row does. isportrait ends up true either way, so the warning always goes to
            // index 1.
            if (DateTime.Now.Hour >= 5 && DateTime.Now.Hour <= 8)
            {
                isportrait = true;
                _allPosts.Insert(0, new PostFinalEntity { IsGoodMorning = true });
            }
            else
            {
                isportrait = true;
                _allPosts.Insert(0, new PostFinalEntity { IsNewYear = true });
            }

            _allPosts.Insert(2, new PostFinalEntity { IsAds = true });

            // The first time ever, the warning shows and the counter starts at 0. After that it
            // shows at most once per calendar day later than the last showing, with the counter
            // going to 1, 2 and 3, then stops. That makes four showings in total.
            if (App.CurrentAndroidOptions.FeedLastWarningDate == null)
            {
                _allPosts.Insert(isportrait ? 1 : 0, new PostFinalEntity { IsFeedRulesWarning = true });
                App.CurrentAndroidOptions.FeedLastWarningDate = DateTime.Now;
                App.CurrentAndroidOptions.FeedWarningTimes = 0;
                App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
            }
            else
            {
                if (App.CurrentAndroidOptions.FeedLastWarningDate.Value.Date < DateTime.Now.Date)
                {
                    if (App.CurrentAndroidOptions.FeedWarningTimes != null && App.CurrentAndroidOptions.FeedWarningTimes == 3)
                    {
                        //do nothing it passed all chances
                    }
                    else
                    {
                        _allPosts.Insert(isportrait ? 1 : 0, new PostFinalEntity { IsFeedRulesWarning = true });
                        App.CurrentAndroidOptions.FeedLastWarningDate = DateTime.Now;
                        // A missing counter is treated as 0 before it is incremented.
                        if (App.CurrentAndroidOptions.FeedWarningTimes == null)
                            App.CurrentAndroidOptions.FeedWarningTimes = 0;

                        App.CurrentAndroidOptions.FeedWarningTimes = App.CurrentAndroidOptions.FeedWarningTimes + 1;
                        App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches one page for the current filter, drops posts already shown, normalises display
        /// fields on each new post, appends them, and inserts the placeholder rows once per feed.
        /// Top is requested without a page number, so each call asks for the same set, and repeats
        /// are removed by the ID filter.
        /// </summary>
        void LoadPosts(PostType postType, string userId = null, string moodOrTopicId = null)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    List<PostFinalEntity> p = new List<PostFinalEntity>();

                    switch (postType)
                    {
                        case PostType.Top:
                            p = await PostsOperations.Instance.GetTopPosts(App.CurrentUserName, null, postType);
                            break;
                        case PostType.Recent:
                        case PostType.All:
                        case PostType.User:
                            // _pageNo++ is evaluated before the await, so the counter advances
                            // even if the request then fails. Recent, All and User share this
                            // call, which is the only one that passes the topic or mood id and the
                            // user id.
                            p = await PostsOperations.Instance.GetRecentPosts(_pageNo++, App.CurrentUserName, moodOrTopicId, postType, userId);
                            break;
                        case PostType.Following:
                            p = await PostsOperations.Instance.GetFollowingPosts(_pageNo++, App.CurrentUserName, App.CurrentUserId);
                            break;
                        case PostType.SameInterests:
                            p = await PostsOperations.Instance.GetSameInterestsPosts(_pageNo++, App.CurrentUserName, App.CurrentUserId);
                            break;

                    }

                    
                    try
                    {
                        // Types not in the switch, such as Reported, leave p as an empty list. A
                        // null result would throw here and fall into the catch below, which only
                        // stops the spinner.
                        p = p.Where(a => !_allPostsIDs.Contains(a.PostID)).ToList();

                        if (p != null && p.Any())
                        {
                            // Each post's FullWidth is the stored screen width minus 16; for
                            // example, 400 gives 384. .Value throws if no width was stored, which
                            // ends this load in the catch.
                            int columnWidth = App.CurrentAndroidOptions.CurrentScreenWidth.Value - 16;

                            foreach (var item in p)
                            {

                                // A missing IsFake is normalised to false.
                                item.IsFake = item.IsFake == null ? false : item.IsFake;
                                // Server rows are never marked as ads, so the IsAds check below
                                // can only match the inserted ad placeholder.
                                item.IsAds = false;
                                // On small phones any nonzero image row height is fixed at 100.
                                if (item.ImageRowHeight != 0 && App.IsSmallPhone)
                                    item.ImageRowHeight = 100;

                                if (!string.IsNullOrEmpty(item.Hushtag))
                                {
                                    item.Hushtag = item.Hushtag.Replace("##", "#");// bec some people ignore # symbol
                                    // "#media" and "#post" are cleared even after "##" has been
                                    // collapsed to "#".
                                    if (item.Hushtag == "#media" || item.Hushtag == "#post")
                                        item.Hushtag = "";
                                }

                                item.FullWidth = columnWidth;

                                // MediaType 1 is handled as a video link. If no thumbnail can be
                                // derived, the post is shown with neither image nor video.
                                if (item.MediaType == 1)
                                {
                                    string thumbnail = GetThumbImage(item.MediaUrl);

                                    if (string.IsNullOrEmpty(thumbnail))
                                    {
                                        item.MediaUrl = "";
                                        item.HasImage = false;
                                        item.HasVideo = false;
                                    }
                                    else
                                    {
                                        item.VideoThumbnail = thumbnail;
                                        item.HasVideo = true;
                                        item.HasImage = false;
                                    }

                                }
                                else
                                {
                                    // For other media types the thumbnail URL is preferred over
                                    // the full media URL. If both are empty, FinalMediaUrl is left
                                    // unchanged.
                                    if (!string.IsNullOrEmpty(item.ThumbnailUrl))
                                        item.FinalMediaUrl = item.ThumbnailUrl;
                                    else if (!string.IsNullOrEmpty(item.MediaUrl))
                                        item.FinalMediaUrl = item.MediaUrl;


                                }

                                // Profile pictures follow the same rule: the thumbnail first, then
                                // the full image.
                                if (!string.IsNullOrEmpty(item.ProfilePicThumbnail))
                                    item.FinalProfileUrl = item.ProfilePicThumbnail;
                                else if (!string.IsNullOrEmpty(item.UserImg))
                                    item.FinalProfileUrl = item.UserImg;


                                _allPostsIDs.Add(item.PostID);
                                _allPosts.Add(item);

                            }

                            // Custom rows are inserted once a feed, after its first page's posts
                            // have been appended.
                            if (_allPosts != null && _allPosts.Any() && !_allPosts.Any(a => a.IsAds))
                                InsertFeedCustomRows();

                            LvPosts.ItemsSource = _allPosts;
                            loadingmore = false;
                        }
                        else
                        {
                            // When nothing new arrived, the same list is rebound and loadingmore
                            // stays set.
                            LvPosts.ItemsSource = _allPosts;
                        }
                        // The RefreshView starts with IsRefreshing true in XAML. This line, or the
                        // catches' on a failure, stops the spinner.
                        rView.IsRefreshing = false;
                    }
                    catch
                    {
                        rView.IsRefreshing = false;
                    }
                }
                catch (Exception x)
                {
                    rView.IsRefreshing = false;
                }
            });
        }

        private void ShowNotification()
        {

        }

        /// <summary>
        /// Takes the video id from the "v" query parameter and otherwise from the last path
        /// segment, then builds a YouTube thumbnail URL from it. For example, a query of ?v=abc123
        /// and a path ending in /abc123 both yield abc123. A relative or malformed URL throws in
        /// the Uri constructor and returns "".
        /// </summary>
        private string GetThumbImage(string url)
        {
            try
            {
                Uri myUri = new Uri(url);
                var parameters = System.Web.HttpUtility.ParseQueryString(myUri.Query);

                string videoId = string.Empty;
                if (parameters.AllKeys.Contains("v"))
                {
                    videoId = parameters["v"];
                }
                else
                {
                    videoId = myUri.Segments.Last();
                }
                if (string.IsNullOrEmpty(videoId))
                    return "";
                else
                    return $"http://img.youtube.com/vi/{videoId}/maxresdefault.jpg";
            }
            catch (Exception )
            {
                return "";
            }
        }


        public void ReloadPosts(PostType postType, string topicOrMoodID = null)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The reported list is fetched and bound directly, without paging or the ID
                // filter, and SelectorPosts is switched into its reported mode. _postType is left
                // unchanged.
                if (postType == PostType.Reported)
                {
                    LvPosts.ItemsSource = null;
                    var p = await LanberaApiClient.Instance.GetRequest<List<SharedModel.sp_GetReportPosts_Result>>($"Posts/GetReportedPosts");
                    SelectorPosts.ReportedPostsMode = true;
                    LvPosts.ItemsSource = p;
                }
                else
                {
                    // Other types only clear the binding, store the new filter and start the
                    // spinner. The fetch itself happens in rView_Refreshing with the stored
                    // values.
                    LvPosts.ItemsSource = null;
                    SelectorPosts.ReportedPostsMode = false;
                    _postType = postType;
                    _topicOrMoodID = topicOrMoodID;
                    rView.IsRefreshing = true;
                }
            });
        }
        /// <summary>
        /// Movements of 10 units or less in either direction are ignored. A downward delta above 10
        /// fades the type chips in, and an upward one below -10 fades them out.
        /// </summary>
        private void LvPosts_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            if (e.VerticalDelta > 10)
            {
                PostsTypes.IsVisible = true;
                PostsTypes.FadeTo(1, 250);
            }
            else if (e.VerticalDelta < -10)
            {
                PostsTypes.FadeTo(0, 250);
                PostsTypes.IsVisible = false;
            }
        }

        private void NewPost_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The interstitial ad is requested before navigating to the AddNewPost route.
                DependencyService.Get<IAdInterstitial>().ShowFullPageAd();
                await Shell.Current.GoToAsync("AddNewPost");
            });
        }

        private void rView_Refreshing(object sender, EventArgs e)
        {
            
            // New collections are created rather than cleared, so the ID filter and the list both
            // start empty for page 0.
            _allPostsIDs = new List<Guid>();
            _allPosts = new ObservableCollection<PostFinalEntity>();
            _pageNo = 0;

            LoadPosts(_postType, null, _topicOrMoodID);
            LoadLastActive();
            
        }

        /// <summary>
        /// Queues two independent tasks. The first compares the server's version string with the
        /// installed one by plain inequality. Any difference shows gridUpdate and marks the user
        /// details as unsent. An empty server value skips the details update.
        /// </summary>
        void CheckUpdates()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var version = await LanberaApiClient.Instance.GetRequest<string>("users/GetAppVersion");

                    if (string.IsNullOrEmpty(version))
                        return;

                    string currentVersion = VersionTracking.CurrentVersion;

                    if (!string.IsNullOrEmpty(currentVersion))
                    {
                        if (version != currentVersion)
                        {
                            gridUpdate.IsVisible = true;
                            App.CurrentAndroidOptions.UserDetailsSent = false;
                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                        }

                    }

                    // Runs whether or not the versions match.
                    await AppHelper.UpdateUserDetailsAsync(currentVersion);

                }
                catch (Exception)
                { }
            });
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Check for crashes
                try
                {
                    bool didAppCrash = await Microsoft.AppCenter.Crashes.Crashes.HasCrashedInLastSessionAsync();
                    bool hadMemoryWarning = await Microsoft.AppCenter.Crashes.Crashes.HasReceivedMemoryWarningInLastSessionAsync();

                    // Reports to App Center only when the last session crashed and a user name is
                    // known. An empty exception is tracked, carrying the user name and the last
                    // crash report id.
                    if (didAppCrash)
                    {
                        // Get error report from last session
                        var lastSessionReport = await Microsoft.AppCenter.Crashes.Crashes.GetLastSessionCrashReportAsync();
                        if (lastSessionReport != null && !string.IsNullOrEmpty(App.CurrentUserName))
                        {
                            // Create new exception with the AppCenter report information
                            var exception = new Exception();

                            var properties = new Dictionary<string, string>
                            {
                                { "UserName", App.CurrentUserName},
                                { "LastReport", lastSessionReport.Id.ToString() }
                            };

                            Microsoft.AppCenter.Crashes.Crashes.TrackError(exception, properties);
                        }
                    }
                    // A memory warning in the last session is tracked as a separate error with a
                    // custom property.
                    if (hadMemoryWarning)
                    {
                        var exception = new Exception();

                        var properties = new Dictionary<string, string>
                            {
                                { "CrashCustomError", "LackOfMemory"}
                            };

                        Microsoft.AppCenter.Crashes.Crashes.TrackError(exception, properties);

                    }
                }
                catch (Exception ex)
                {
                    // Failures while reading crash data are themselves reported as errors.
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                }

            });
        }

        private void UpdateTap_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Opens the app's store listing through the platform launcher.
                Uri uri = new Uri(@"http://play.google.com/store/apps/details?id=lanbera_social.app", UriKind.Absolute);
                await Launcher.OpenAsync(uri);
            });
        }

        /// <summary>
        /// Removes whatever row is first in the list. After InsertFeedCustomRows, that is the
        /// greeting or new-year row. An empty or missing list is left alone.
        /// </summary>
        public void RemoveUnderstandingCell()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {

                if (_allPosts != null && _allPosts.Any())
                {
                    _allPosts.RemoveAt(0);
                }

            });
        }

        /// <summary>
        /// Marks this page as the current one and refreshes the recently online users each time it
        /// is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            PagesInstances.CurrentPage = this;
            LoadLastActive();
        }
        private void NotifHeart_OnStopAnimation(object sender, EventArgs e)
        {

        }
        protected override void OnDisappearing()
        {
            PagesInstances.CurrentPage = null;
        }

        private void GestNotification_Tapped(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ignores threshold events while loadingmore is set, so at most one load-more request
        /// starts per cleared flag.
        /// </summary>
        private void LvPosts_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            if (loadingmore)
                return;
            loadingmore = true;
            LoadPosts(_postType, null, _topicOrMoodID);
        }

        private void GestNotificationMove_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
        }

        /// <summary>
        /// Updates the points first, then fetches recently online users. A null or empty answer
        /// hides both the list and its container.
        /// </summary>
        void LoadLastActive()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                App.UpdatePoints();
                var response = await LanberaApiClient.Instance.GetRequest<List<SimpleUser>>($"Users/GetLastOnlineUsers?userId={App.CurrentUserId}");
                if (response != null && response.Any())
                {
                    CvLastSearchUsers.ItemsSource = response;
                    CvLastSearchUsers.IsVisible = true;
                    LytLastActive.IsVisible = true;
                }
                else
                {
                    CvLastSearchUsers.IsVisible = false;
                    LytLastActive.IsVisible = false;
                }
            });
        }
        /// <summary>
        /// Each chip handler moves the highlight from _activeCategory to the tapped chip before
        /// reloading its feed type.
        /// </summary>
        private void subAll_ItemTapped(string title, string code)
        {
            _activeCategory.IsActive = false;
            subAll.IsActive = true;
            _activeCategory = subAll;
            ReloadPosts(PostType.All);
        }

        private void subTop_ItemTapped(string title, string code)
        {
            _activeCategory.IsActive = false;
            subTop.IsActive = true;
            _activeCategory = subTop;

            ReloadPosts(PostType.Top);
        }

        private void subFo_ItemTapped(string title, string code)
        {
            _activeCategory.IsActive = false;
            subFo.IsActive = true;
            _activeCategory = subFo;

            ReloadPosts(PostType.Following);
        }

        private void sub_ItemTapped()
        {
        }

        private void subRepo_ItemTapped(string title, string code)
        {
            _activeCategory.IsActive = false;
            subRepo.IsActive = true;
            _activeCategory = subRepo;

            ReloadPosts(PostType.Reported);
        }

        /// <summary>
        /// When isToggle is set, switches between the single-column list and a two-column grid of
        /// MediaType 0 posts. The grid is entered only if at least one such post exists. When
        /// isToggle is clear, the current mode is reapplied to the current data.
        /// </summary>
        void UpdateLayout(bool isToggle)
        {
            if (isToggle)
            {
                if (ViewIsSquares)
                {
                    ViewIsSquares = false;
                    LvPosts.ItemsSource = _allPosts;
                    LvPosts.SetValue(StructuredItemsView.ItemsLayoutProperty, new GridItemsLayout(ItemsLayoutOrientation.Vertical));
                }

                else
                {
                    if (_allPosts != null)
                    {
                        if (_allPosts.Any(a => a.MediaType == 0))
                        {
                            ViewIsSquares = true;
                            LvPosts.ItemsSource = _allPosts.Where(a => a.MediaType == 0);
                            LvPosts.SetValue(StructuredItemsView.ItemsLayoutProperty, new GridItemsLayout(2, ItemsLayoutOrientation.Vertical));

                        }
                    }
                }




            }
            else
            {
                if (ViewIsSquares)
                {
                    LvPosts.ItemsSource = _allPosts.Where(a => a.MediaType == 0);
                    LvPosts.SetValue(StructuredItemsView.ItemsLayoutProperty, new GridItemsLayout(2, ItemsLayoutOrientation.Vertical));
                }
                else
                {
                    LvPosts.ItemsSource = _allPosts;
                    LvPosts.SetValue(StructuredItemsView.ItemsLayoutProperty, new GridItemsLayout(ItemsLayoutOrientation.Vertical));
                }
            }
        }



        /// <summary>
        /// Treats date as UTC, since it is subtracted from UtcNow. For example, 2.5 days gives "2
        /// days ago", 6.3 days gives "6 days ago", 7.5 days gives "Over one week", and 3.7 hours
        /// gives "3 hours ago". The 6 and 7 cases match only exact whole-day spans. A future date,
        /// or a span under 1 ms, fails every check and returns "".
        /// </summary>
        public string GetTimeAgo(DateTime date)
        {
            var span = DateTime.UtcNow - date;
            double days = Convert.ToDouble(span.TotalDays);
            if (days >= 1)
            {
                if (days == 6)
                {
                    return "almost week ago";
                }
                else if (days == 7)
                {
                    return "A week ago";
                }
                else if (days > 7 && days < 30)
                {
                    return "Over one week";
                }
                else if (days >= 30)
                {
                    return "Over one month";
                }
                else
                {
                    return Math.Truncate(days) + " days ago";
                }
            }
            days = Convert.ToDouble((DateTime.UtcNow - date).TotalHours);
            if (days >= 1)
            {
                return Math.Truncate(days) + " hours ago";
            }

            days = Convert.ToDouble((DateTime.UtcNow - date).TotalMinutes);
            if (days >= 1)
            {
                return Math.Truncate(days) + " minutes ago";
            }

            days = Convert.ToDouble((DateTime.UtcNow - date).TotalSeconds);
            if (days >= 1)
            {
                return Math.Truncate(days) + " seconds ago";
            }

            days = Convert.ToDouble((DateTime.UtcNow - date).TotalMilliseconds);
            if (days >= 1)
            {
                return " a moment ago";
            }

            return "";
        }

    }
}

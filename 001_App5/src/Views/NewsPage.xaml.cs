/*
 * Code-behind for a news page that fetches a list of articles for a two-letter code and shows them
 * under a pull-to-refresh view, with a language picker and a scroll-driven toolbar. The
 * constructor picks the starting code from the device region, then lets a previously saved choice
 * override it. OnAppearing and rView_Refreshing both call LoadNews, which runs on the main thread,
 * awaits the API client and then adds relative-time labels, wide-layout flags and an ad
 * placeholder before binding. Picking a language updates _currentCode, saves it to the local
 * options and marks rView as refreshing. LoadYoutubes fills the same list with video rows and
 * derives their thumbnail addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using App5.LocalDB;
using App5.ViewModelOperations;
using SharedModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using Application = Xamarin.Forms.Application;
using System.Web;
using System.Collections.Specialized;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPage
    {
        private ObservableCollection<PostFinalEntity> _allPosts;
        private PostType _postType;
        /// <summary>
        /// Sent as the category query value by LoadNews; starts as "En" and is replaced by a region
        /// match, a saved option or a picker choice.
        /// </summary>
        private string _currentCode = "En";
        /// <summary>
        /// Fixed picker entries bound to CvLangs; their Code values are also compared with the
        /// device's two-letter region name.
        /// </summary>
        private List<SubcategoryEntity> langs;
        private double x;
        private double y;
        private bool autoTranslate;

        public NewsPage()
        {
            try
            {
                InitializeComponent();

                _postType = PostType.AutomaticNews;
                _allPosts = new ObservableCollection<PostFinalEntity>();

                langs = new List<SubcategoryEntity>
                {
                    new SubcategoryEntity{Title="English",Code="EN",IsActive=false},
                    new SubcategoryEntity{Title="USA",Code="US",IsActive=false},
                    new SubcategoryEntity{Title="India",Code="IN",IsActive=false},
                    new SubcategoryEntity{Title="Romania",Code="RO",IsActive=false},
                    new SubcategoryEntity{Title="Nigeria",Code="NG",IsActive=false},
                    new SubcategoryEntity{Title="Arabic",Code="AR",IsActive=false},
                    new SubcategoryEntity{Title="French",Code="FR",IsActive=false},
                };


                CvLangs.ItemsSource = langs;

                try
                {
                    var country = RegionInfo.CurrentRegion;

                    // A device region of "IN" selects India's "IN" entry, while a region absent
                    // from the list, such as "DE", falls back to "En".
                    var current = langs.FirstOrDefault(a => a.Code == country.TwoLetterISORegionName);
                    if (current != null)
                    {
                        _currentCode = current.Code;
                    }
                    else
                    {
                        _currentCode = "En";
                    }
                }
                catch (Exception)
                {
                    _currentCode = "En";
                }

                // The language chosen earlier and saved stands over the device's region.
                if (!string.IsNullOrEmpty(App.CurrentAndroidOptions?.CurrentNewsCode))
                {
                    // The saved code wins over any region match; LblLang is only filled here and
                    // in the picker handler.
                    _currentCode = App.CurrentAndroidOptions.CurrentNewsCode;
                    LblLang.Text = App.CurrentAndroidOptions.CurrentNewsTitle;
                }
            }
            catch
            {

            }


        }

        /// <summary>
        /// Returns a thumbnail address for a video link, or "" when no id can be found or the link
        /// cannot be parsed. A link with v=abc in its query gives id abc; a short link whose path
        /// ends in /abc has no v key, so the last path segment "abc" is used instead. A null or
        /// malformed url throws inside the Uri constructor and is caught, returning "".
        /// </summary>
        private string GetThumbImage(string url)
        {
            try
            {
                Uri uri = new Uri(url);

                NameValueCollection queryParams = HttpUtility.ParseQueryString(uri.Query);

                string videoId = string.Empty;

                if (queryParams.AllKeys.Contains("v"))
                {
                    videoId = queryParams["v"];
                }
                else
                {
                    videoId = uri.Segments.Last();
                }

                if (string.IsNullOrEmpty(videoId))
                {
                    return "";
                }
                else
                {
                    return $"http://img.youtube.com/vi/{videoId}/default.jpg";
                }
            }
            catch (Exception)
            {
                return "";
            }

        }

        /// <summary>
        /// Stores the post type and switches the refresh indicator on, both on the main thread, so
        /// it can be called from other threads.
        /// </summary>
        public void ReloadPosts(PostType postType, string topicOrMoodID = null)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _postType = postType;
                rView.IsRefreshing = true;
            });

        }

        /// <summary>
        /// Scrolling down more than 10 units shows the toolbar and fades it in, and scrolling up
        /// more than 10 fades it out and hides it. Deltas between -10 and 10 change nothing, so
        /// small jitters do not toggle it.
        /// </summary>
        private void LvPosts_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            if (e.VerticalDelta > 10)
            {
                PostsTypes.IsVisible = true;
                PostsTypes.FadeTo(1);
                return;
            }

            if (e.VerticalDelta < -10)
            {
                PostsTypes.FadeTo(0);
                PostsTypes.IsVisible = false;

                return;
            }

        }

        private void NewPost_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Shell.Current.GoToAsync("AddNewPost");
            });

        }

        private void rView_Refreshing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                LoadNews(_currentCode);
            });
        }

        /// <summary>
        /// Registers this page as the current page, which OnDisappearing clears again, and reloads
        /// news for the current code each time the page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                PagesInstances.CurrentPage = this;
                rView.IsRefreshing = true;
                LoadNews(_currentCode);
            });
        }
        protected override void OnDisappearing()
        {
            PagesInstances.CurrentPage = null;
        }

        private void GestNotification_Tapped(object sender, EventArgs e)
        {
        }

        private void LvPosts_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
        }

        private void GestNotificationMove_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
        }

        #region News

        /// <summary>
        /// Any failure, including a network error, a bad response or a null list reaching the
        /// foreach, lands in the catch, which stops the spinner and leaves the previous ItemsSource
        /// in place.
        /// </summary>
        private void LoadNews(string category)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The category is appended to the query string exactly as given, with no
                    // encoding.
                    var news = await LanberaApiClient.Instance.GetRequest<List<AutomaticNew>>("News/GetNews?category=" + category);

                    foreach (var automaticNew in news)
                    {
                        // The position is found with IndexOf on the list being iterated, and it
                        // feeds IsWideView.
                        var automaticNewId = news.IndexOf(automaticNew);
                        // Articles without a publish time keep whatever LocalTime they already
                        // have.
                        if (automaticNew.PublishedAt != null)
                        {
                            automaticNew.LocalTime = GetTimeAgo(automaticNew.PublishedAt.Value);
                        }

                        // The literal text "(null)" is turned into a real null so the image
                        // binding sees no image.
                        if (automaticNew.UrlToImage == "(null)")
                        {
                            automaticNew.UrlToImage = null;
                        }

                        automaticNew.IsWideView = IsWideView(automaticNewId);
                        automaticNew.IsAds = false;

                    }

                    // The placeholder goes at index 4, the fifth slot; with exactly 4 articles it
                    // is appended at the end, and with fewer there is no ad. Wide flags were set
                    // before this insert, so an article flagged wide at index 6 ends up displayed
                    // at index 7.
                    if (news.Any() && news.Count >= 4)
                    {
                        news.Insert(4, new AutomaticNew() { IsAds = true });
                    }

                    LvNews.ItemsSource = news;
                    rView.IsRefreshing = false;
                }
                catch (Exception)
                {
                    rView.IsRefreshing = false;
                }
            });
        }

        /// <summary>
        /// True for position 0 and for every multiple of 6, which is divisible by both 2 and 3, so
        /// 0, 6, 12 and so on. Position 9 is divisible by 3 but not 2 and returns false.
        /// </summary>
        private static bool IsWideView(int articlePosition)
        {
            if (articlePosition == 0)
            {
                return true;
            }

            if ((articlePosition % 2 == 0) && (articlePosition % 3 == 0))
            {
                return true;
            }

            return false;

        }
        #endregion

        #region Youtubes

        /// <summary>
        /// The "channel" category is read as MoodBasedContent rows, and every other category as
        /// sp_getYoutubes_Result rows. Both requests ask for page 1 for the current user name, and
        /// any failure only stops the spinner.
        /// </summary>
        private void LoadYoutubes(string category)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (category == "channel")
                    {
                        var news = await LanberaApiClient.Instance.GetRequest<List<MoodBasedContent>>("News/GetYoutubes?category=" + category + "&username=" + App.CurrentUserName + "&pageNumber=1");

                        foreach (var mood in news)
                        {
                            if (!string.IsNullOrEmpty(mood.Title))
                            {
                                // Rows with a title get RowHeight -1 and rows without one get 0;
                                // the video branch below applies the same rule to Comment.
                                mood.RowHeight = -1;
                            }
                            else
                            {
                                mood.RowHeight = 0;
                            }

                        }

                        LvNews.ItemsSource = news;
                    }
                    else
                    {
                        var news = await LanberaApiClient.Instance.GetRequest<List<sp_getYoutubes_Result>>("News/GetYoutubes?category=" + category + "&username=" + App.CurrentUserName + "&pageNumber=1");

                        foreach (var mood in news)
                        {
                            if (!string.IsNullOrEmpty(mood.Comment))
                            {
                                mood.RowHeight = -1;
                            }
                            else
                            {
                                mood.RowHeight = 0;
                            }


                            // When no thumbnail can be derived, MediaUrl is blanked; otherwise the
                            // derived address is stored in ThumbnailUrl and MediaUrl is kept.
                            var thumbUrl = GetThumbImage(mood.MediaUrl);

                            if (string.IsNullOrEmpty(thumbUrl))
                            {
                                mood.MediaUrl = "";
                            }
                            else
                            {
                                mood.ThumbnailUrl = thumbUrl;
                            }

                        }

                        LvNews.ItemsSource = news;
                    }

                    rView.IsRefreshing = false;
                }
                catch
                {
                    rView.IsRefreshing = false;
                }


            });
        }
        #endregion

        private void TapCategory_Tapped(object sender, EventArgs e)
        {
            // The tap parameter must be numeric text; anything else makes Int32.Parse throw
            // FormatException.
            int catById = Int32.Parse(((TappedEventArgs)e).Parameter.ToString());
        }

        private void TapSubCategory_Tapped(object sender, EventArgs e)
        {
        }

        private void SubcategoryItem_ItemTapped()
        {

        }

        private void sub_ItemTapped()
        {

        }


        #region GetLang

        /// <summary>
        /// Switches to picker mode by hiding the current-language label and the change link and
        /// showing the language list.
        /// </summary>
        private void ImgMoreLang_Tapped(object sender, EventArgs e)
        {
            LblLang.IsVisible = false;
            CvLangs.IsVisible = true;
            LblChangeLang.IsVisible = false;
        }

        /// <summary>
        /// Applies a picked language by resetting the post type to automatic news, switching the
        /// code and marking rView as refreshing. The choice is saved to the UserLocalInfo table
        /// only when both title and code are non-empty; that saved copy is what the constructor
        /// reads on the next launch.
        /// </summary>
        private void sub_ItemTapped(string title, string code)
        {

            LblLang.Text = title;
            LblLang.IsVisible = true;
            CvLangs.IsVisible = false;

            _postType = PostType.AutomaticNews;
            _currentCode = code;
            rView.IsRefreshing = true;

            if (!string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(code))
            {
                App.CurrentAndroidOptions.CurrentNewsTitle = title;
                App.CurrentAndroidOptions.CurrentNewsCode = code;
                App.CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
            }
            LblChangeLang.IsVisible = true;
        }

        #endregion

        #region Privacy

        /// <summary>
        /// Opens the news source's site with the platform launcher.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Launcher.OpenAsync(new Uri("http://newsapi.org/"));
            });
        }

        #endregion

        #region TimeManeger

        /// <summary>
        /// Compares against DateTime.UtcNow, so date is treated as UTC. Durations of at least a day
        /// use these buckets: 2.7 days gives "2 days ago", 10 days gives "Over one week" and 45
        /// gives "Over one month". The 6 and 7 checks match only those exact values, so 6.5 days
        /// gives "6 days ago". Shorter spans fall through to hours, then minutes, then seconds,
        /// each truncated, so 3.9 hours gives "3 hours ago". A date in the future fails every test
        /// and returns "".
        /// </summary>
        public string GetTimeAgo(DateTime date)
        {
            double totalDays = (DateTime.UtcNow - date).TotalDays;

            if (totalDays >= 1)
            {
                if (totalDays == 6)
                {
                    return "almost week ago";
                }
                if (totalDays == 7)
                {
                    return "A week ago";
                }

                if ((totalDays > 7) && (totalDays < 30))
                {
                    return "Over one week";
                }

                if (totalDays >= 30)
                {
                    return "Over one month";
                }

                return Math.Truncate(totalDays) + " days ago";
            }

            double totalHours = (DateTime.UtcNow - date).TotalHours;
            if (totalHours >= 1)
            {
                return Math.Truncate(totalHours) + " hours ago";
            }

            double totalMinutes = (DateTime.UtcNow - date).TotalMinutes;
            if (totalMinutes >= 1)
            {
                return Math.Truncate(totalMinutes) + " minutes ago";
            }
            double totalSeconds = (DateTime.UtcNow - date).TotalSeconds;
            if (totalSeconds >= 1)
            {
                return Math.Truncate(totalSeconds) + " seconds ago";
            }

            // Covers spans of at least 1 ms but under a second; the returned text keeps its
            // leading space.
            double totalMilliSeconds = (DateTime.UtcNow - date).TotalMilliseconds;
            if (totalMilliSeconds >= 1)
            {
                return " a moment ago";
            }

            return "";
        }


        #endregion

    }
}

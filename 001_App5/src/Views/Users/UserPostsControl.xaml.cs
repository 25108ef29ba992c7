/*
 * Lists the targeted user's posts page by page and handles taps on likes, hugs, photos, profiles,
 * comments and tags. The first page is fetched in the background and appended on the main thread.
 * Then the next page is prefetched into _tempPosts. When the last appended post scrolls into view,
 * the buffer is shown and the following page is prefetched. postsIds, _lastIdAdded and pageNo are
 * shared by these steps. DisplayPosts drops duplicate posts and advances the page counter.
 * Feedback is sent through PostsOperations, and on success the post's counters, icons and power
 * bar are updated in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using App5.ViewModelOperations;
using App5.Views.Popups;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Extensions;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    public partial class UserPostsControl : ContentPage
    {
        /// <summary>
        /// Set to false after the first load, so later appearances of the page do not reload or
        /// re-subscribe the list events.
        /// </summary>
        public bool IsNewLoading = true;
        /// <summary>
        /// Index of the next page to request; it starts at 0 and only DisplayPosts increments it,
        /// so it moves only when a page is actually shown.
        /// </summary>
        private int pageNo;
        /// <summary>
        /// Holds the prefetched next page until the user scrolls to the last shown post; an empty
        /// list means there is nothing more to show.
        /// </summary>
        private List<RecentMoodVM> _tempPosts;
        private ObservableCollection<RecentMoodVM> _allPosts;
        /// <summary>
        /// Ids of every post already shown, used to skip posts that come back again in a later
        /// page.
        /// </summary>
        private List<string> postsIds;
        private StickersPage _stickersPopup;
        private PostType _currentPostType;
        private string _currentTopicId;
        /// <summary>
        /// Id of the most recently appended post; when that item appears in the list, the next page
        /// is revealed.
        /// </summary>
        private string _lastIdAdded;

        public UserPostsControl()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
            }
        }

        protected override void OnAppearing()
        {
            if (IsNewLoading)
            {
                IsNewLoading = false;
                LoadUserPosts();
            }
        }
        public void LoadUserPosts()
        {
            _currentTopicId = null;
            _currentPostType = PostType.UserPosts;
            InitializePage();
        }
        /// <summary>
        /// Resets all paging state and binds a fresh collection to LvPosts before loading, so the
        /// list starts from page 0 and is empty.
        /// </summary>
        private void InitializePage()
        {
            try
            {
                postsIds = new List<string>();
                _stickersPopup = new StickersPage();
                _tempPosts = new List<RecentMoodVM>();
                _allPosts = new ObservableCollection<RecentMoodVM>();
                LvPosts.ItemsSource = _allPosts;
                pageNo = 0;
                LoadPosts(_currentPostType);
                InitiaizeEvents();
                IsNewLoading = false;
            }
            catch (Exception e)
            {
            }
         }
        private void InitiaizeEvents()
        {
            LvPosts.ItemTapped += (sender, e) => {
                if (e.Item == null)
                    return;
                Task.Delay(200);
                if (sender is ListView listView)
                    listView.SelectedItem = null;
            };
            LvPosts.ItemAppearing += LvPosts_ItemAppearing;
        }
        private void LvPosts_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                // With an empty buffer the handler returns early, so scrolling past the end makes
                // no further requests.
                if (!_tempPosts.Any()) return;
                var item = (RecentMoodVM)e.Item;
                // Only the last appended post triggers paging. For example, if page 0 ended with
                // post X, the buffered page is shown when X appears, and page 1 is then requested.
                if (item.Id == _lastIdAdded)
                {
                    DisplayPosts(_tempPosts);
                    // The buffer is emptied after it is shown so the same items are not shown
                    // again before LoadTempPosts replaces it.
                    _tempPosts.Clear();
                    LoadTempPosts(_currentPostType);
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// The first page is awaited and displayed before LoadTempPosts runs, so the prefetch uses
        /// the pageNo that DisplayPosts has already advanced.
        /// </summary>
        private async void LoadPosts(PostType postType)
        {
            await Task.Run(async () =>
            {
                var result = await App5.ViewModelOperations.PostsOperations.Instance.GetRecentPosts(pageNo, App.CurrentUserName, string.Empty, default(PostType),
                    App.CurrentTargetedUserId, false);

                // The list is added to on the main thread because _allPosts is bound to LvPosts.
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    if (result != null && result.Any())
                    {
                        DisplayPosts(result);
                    }
                });

                Device.BeginInvokeOnMainThread(() => IndLoading.IsVisible = false);
            });
            LoadTempPosts(postType);
        }

        /// <summary>
        /// Appends the posts not already shown, in order, and records each id. pageNo increases
        /// once per call, even if every post was a duplicate.
        /// </summary>
        private void DisplayPosts(List<RecentMoodVM> result)
        {
            try
            {
                for (var i = 0; i < result.Count; i++)
                {
                    if (postsIds.Contains(result[i].Id.ToString())) continue;
                    _lastIdAdded = result[i].Id;
                    postsIds.Add(_lastIdAdded);
                    _allPosts.Add(result[i]);
                  
                }
                pageNo++;
            }
            catch (Exception e)
            {
            }
        }

      
        private void MsgImg_Success(object sender, CachedImageEvents.SuccessEventArgs e)
        {
        }

        private int GetFontSize(string message)
        {
            // Null or empty text gets the base size of 13.
            if (string.IsNullOrEmpty(message)) return 13;

            // count # emojis in text 
            var emojis = message.GetNumberOfEmojis();

            // count # chars in text
            var length = message.Length / 2;

            if (emojis == 0)
            {
                // in case there are no emojis in text
                switch (length)
                {
                    case 1:
                        return 20;
                    case 2:
                    case 3:
                        return 18;
                    case 4:
                    case 5:
                    case 6:
                        return 16;
                    default:
                        return 13;

                }
            }
            else if (emojis == length)
            {
                // in case there are emojis in text
                if (emojis == 1)
                {
                    return 40;

                }
                else if (emojis < 4)
                {
                    return 28;
                }
                else
                {
                    return 13;
                }
            }
            else
            {
                // in case there are emojis & chars in text
                return 13;
            }

        }
        /// <summary>
        /// Fetches the page at the current pageNo in the background and replaces _tempPosts with
        /// it, or with an empty list when nothing comes back; the call does not wait for the fetch.
        /// </summary>
        private void LoadTempPosts(PostType postType)
        {
            List<RecentMoodVM> result = new List<RecentMoodVM>();

            Task.Run(async () =>
            {

                result = await App5.ViewModelOperations.PostsOperations.Instance.GetRecentPosts(pageNo, App.CurrentUserName,
                    string.Empty, default(PostType),
                     App.CurrentTargetedUserId, false);
                if (result != null && result.Any())
                {
                    _tempPosts = result;
                }
                else
                {
                    _tempPosts = new List<RecentMoodVM>();
                }
            });
        }
        private void PostTapped(object sender, EventArgs ergs)
        {
            try
            {
                View senderElement;
                RecentMoodVM item;
                var e = (Xamarin.Forms.TappedEventArgs)ergs;
                // create senderElement view
                if (sender.GetType() == typeof(CachedImage))
                {
                    senderElement = sender as CachedImage;
                }
                else if (sender.GetType() == typeof(Image))
                {
                    senderElement = sender as Image;
                }
                else
                {
                    senderElement = sender as Label;
                }

                if (senderElement == null) return;

                // The tap's CommandParameter selects the action. ClassId holds the post id for
                // every case except ViewPhoto, where it holds the photo source.
                switch (e.Parameter.ToString())
                {
                    case "Like":
                        // item may be null here when no shown post matches ClassId.
                        item =_allPosts.FirstOrDefault(a => a.Id == senderElement.ClassId);
                        Task.Run(async ()=>
                        {
                            // Action 1 is a like and 2 is a hug; the request runs off the UI
                            // thread.
                            await SubmitFeedback(1, item);
                        });
                        break;
                    case "Hug":
                        item = _allPosts.FirstOrDefault(a => a.Id == senderElement.ClassId);
                        Task.Run(async () =>
                        {
                            await SubmitFeedback(2, item);
                        });
                        break;
                    case "ViewPhoto":
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Navigation.PushModalAsync(new PhotoViewer(senderElement.ClassId));
                        });
                        break;
                    case "ViewProfile":
                        item = _allPosts.FirstOrDefault(a => a.Id == senderElement.ClassId);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // One special account name is shown under a substitute name; the user
                            // id is taken unchanged from the post.
                            App.CurrentTargetedUserName = item.Name == "StrangerMessenger" ? "ChatRightNow" : item.Name;
                            App.CurrentTargetedUserId = item.UserId;
                            Navigation.PushAsync(new ProfileTabbedPage());
                        });
                        break;
                    case "Comment":
                        item = _allPosts.FirstOrDefault(a => a.Id == senderElement.ClassId);
                        if (item == null) return;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Navigation.PushAsync(new PostPage(item.Id));
                        });
                        break;
                    case "ViewTag":
                        item = _allPosts.FirstOrDefault(a => a.Id == senderElement.ClassId);
                        if (item == null) return;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Mood tags open the post list pushed on the stack, interest tags open
                            // it modally, and any other post type does nothing.
                            switch (item.PostType)
                            {
                                case PostType.RecentMood:
                                    Navigation.PushAsync(new RecentPosts(item.PostType, item.MoodId, item.Mood));
                                    break;
                                case PostType.Interest:
                                    Navigation.PushModalAsync(new RecentPosts(item.PostType, item.InterestId, item.Mood));
                                    break;
                            }
                        });
                        break;
                } 
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Sends at most one feedback per post in this session. Post.Id, Post.UserId and
        /// App.CurrentUserId must parse as Guids, because the Guid constructor throws otherwise.
        /// The post is changed only when the server answers "Succeeded".
        /// </summary>
        private async Task SubmitFeedback(int action, RecentMoodVM Post)
        {
            if (Post.FeedBackSent) return;
            var inputForm = new Dictionary<string, object>
                {
                    {"PostId", new Guid(Post.Id)},
                    {"Action", action.ToString() },
                    {"UserId", new Guid(Post.UserId)},
                    {"FeedbackUserId", new Guid(App.CurrentUserId) },
                    {"Content","" },
                };
            var results = await App5.ViewModelOperations.PostsOperations.Instance.SubmitFeedback(inputForm);

            if (results == "Succeeded")
            {
                Post.FeedBackSent = true;
                Device.BeginInvokeOnMainThread(()=>
                {
                    // Action 3 stands for a comment: it swaps the comment icon and increments the
                    // comment count.
                    switch (action)
                    {
                        case 1:
                            Post.LikePic = "liked.png";
                            Post.Likes += 1;
                            break;
                        case 2:
                            Post.HugPic = "huged.png";
                            Post.Hugs += 1;
                            break;
                        case 3:
                            Post.CommentPic = "comments.png";
                            Post.NumOfComments += 1;
                            break;
                    }
                    // The power bar scales with likes, comments and hugs, filling the page width
                    // less 24 at 20 interactions; for example, a Width of 400 with 4 interactions
                    // gives 4 * 376 / 20 = 75.2, rounded to 75, and an opacity of 0.2.
                    var deviceWidth = this.Width - 24;
                    var powerInPost = (Post.Likes + Post.NumOfComments + Post.Hugs);
                    Post.PowerWidth = (int)Math.Round((powerInPost * deviceWidth) / 20, 0);
                    Post.PowerOpacity = Math.Round(powerInPost / 20.0, 1);
                });
            }
        }

        /// <summary>
        /// Maps each RecentMood to a PostEntity in the same order. FeedBackSent becomes 1 or 0, the
        /// string Id is parsed to a Guid, which throws on an invalid id, and PostType is stored as
        /// its int value.
        /// </summary>
        protected List<PostEntity> ConvertOldListToNew(List<RecentMood> oldList)
        {
            var newObjectList = new List<PostEntity>();
            foreach (var old in oldList)
            {
                newObjectList.Add(new PostEntity
                {
                   
                    Comment = old.Comment,
                    FeedbackValue = old.FeedbackValue,
                    FeedBackSent = old.FeedBackSent?1:0,
                    Hugs = old.Hugs,
                    Id = new Guid(old.Id),
                    InterestId = old.InterestId,
                    Likes = old.Likes,
                    MediaUrl = old.MediaUrl,
                    Mood = old.Mood,
                    MoodId = old.MoodId,
                    MoodNo = old.MoodNo,
                    Name = old.Name,
                    NameTime = old.NameTime,
                    NumOfComments = old.NumOfComments,
                    PostType = (int)old.PostType,
                    UserId = old.UserId,
                    UserImg = old.UserImg
                });
            }

            return newObjectList;
        }
    }
}

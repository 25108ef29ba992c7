/*
 * Shows one post in a feed and handles what the user does with it. When the BindingContext
 * changes, ViewCell_BindingContextChanged fills the labels and icons from the bound RecentMoodVM.
 * PostTapped reads the tapped command name and then opens a popup, page or photo viewer, deletes
 * the post, reloads the shared posts list or sends feedback. SubmitFeedback sends a like or hug at
 * most once per post object: it updates the model and the icons on the main thread first, then
 * sends the request. GetThumbImage builds a YouTube thumbnail URL from a video link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App5.Models;
using App5.ViewModelOperations;

using Rg.Plugins.Popup.Services;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Web;
using App5.ViewModels;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TipsPostCell : ContentView
    {
        private bool _loaded;
        /// <summary>
        /// These keep the icon sources the XAML loaded, so a reused cell can be set back to its
        /// plain icons before new data is shown.
        /// </summary>
        private ImageSource _plainLike, _plainHug, _plainComment;

        public TipsPostCell()
        {
            try
            {
                InitializeComponent();
                // These are read right after InitializeComponent, before any binding can change
                // the images, so they hold the XAML defaults.
                _plainLike = ImgLike.Source;
                _plainHug = ImgHug.Source;
                _plainComment = ImgComment.Source;
            }
            catch (Exception ex)
            {
               
            }
        }

        void PostTapped(object sender, EventArgs args)
        {
            try
            {
                // The command name comes from the tap gesture's CommandParameter, and each case
                // below matches one of those strings.
                string cmd = (args as TappedEventArgs).Parameter.ToString();
                var item = BindingContext as SharedModel.RecentMoodVM;

                if (item == null)
                    return;

                switch (cmd)
                {
                    case "Settings":
                        // AppHelper.IsShowingPhoto is set before every popup or modal that this
                        // handler opens.
                        Task.Run(async () => {
                            AppHelper.IsShowingPhoto = true;
                            await PopupNavigation.Instance.PushAsync(new Popups.PostOptionsPopup(item));
                        });

                        break;

                    case "DeletePost":
                        Task.Run(() =>
                        {
                            // The alert has to run on the main thread. The post is deleted only
                            // when the user picks "Yes".
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                if (await Application.Current.MainPage.DisplayAlert("Sure?", "Are you sure you want to delete " + item.Name + "'s post?", "Yes", "No"))
                                {
                                    await PostsOperations.Instance.DeletePost(item.Id);
                                }
                            });
                        });

                        break;

                    case "Like":
                        Task.Run(async () =>
                        {
                            // Action 1 is a like and 2 is a hug. These match the FeedbackValue
                            // codes that the binding handler checks.
                            await SubmitFeedback(1, item);
                        });
                        break;

                    case "Hug":
                        Task.Run(async () =>
                        {
                            await SubmitFeedback(2, item);
                        });
                        break;

                    case "ViewPhoto":

                        // When MediaType is "1", VideoLink is opened with the device's URI
                        // handler, and nothing happens if it is empty. Any other media type opens
                        // MediaUrl in the in-app viewer.
                        if (item.MediaType == "1")
                        {
                            if (!string.IsNullOrEmpty(item.VideoLink))
                            {
                                Device.OpenUri(new Uri(item.VideoLink, UriKind.Absolute));
                            }
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                AppHelper.IsShowingPhoto = true;
                                Navigation.PushModalAsync(new PhotoViewer(item.MediaUrl));
                            });
                        }

                        break;

                    case "ViewProfilePhoto":
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            AppHelper.IsShowingPhoto = true;
                            Navigation.PushModalAsync(new PhotoViewer(item.UserImg));
                        });
                        break;

                    case "ViewProfile":
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // One specific name is swapped for another before it is stored as the
                            // target user name.
                            App.CurrentTargetedUserName = item.Name == "StrangerMessenger" ? "ChatRightNow" : item.Name;
                            App.CurrentTargetedUserId = item.UserId;
                            AppHelper.IsShowingPhoto = true;
                            Navigation.PushAsync(new Users.ProfileTabbedPage());
                        });
                        break;

                    case "SendMessage":

                        // The static App target fields must be set before ChatPage is created,
                        // because the chat page is given no arguments.
                        App.CurrentTargetedUserId = item.UserId;
                        App.CurrentTargetedUserName = item.Name.Trim();
                        App.CurrentTargetedUserImg = item.UserImg;
                        Navigation.PushAsync(new ChatPage());

                        break;
                    case "Comment":
                        if (item == null)
                            return;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            AppHelper.IsShowingPhoto = true;
                            Navigation.PushModalAsync(new PostPage(item.Id));
                        });
                        break;

                    case "ViewTag":
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // This sets state on the shared recent-posts page and then reloads it.
                            // Topic posts filter by MoodId and Interest posts by InterestId. Any
                            // other PostType does nothing.
                            switch (item.PostType)
                            {
                                case SharedModel.PostType.Topic:
                                    PagesInstances.CurrentRecentPosts._currentTopicId = item.MoodId;
                                    PagesInstances.CurrentRecentPosts._currentPostType = SharedModel.PostType.Topic;
                                    PagesInstances.CurrentRecentPosts.ReloadPosts("5");
                                    break;
                                case SharedModel.PostType.Interest:
                                    PagesInstances.CurrentRecentPosts._currentTopicId = item.InterestId;
                                    PagesInstances.CurrentRecentPosts._currentPostType = SharedModel.PostType.Interest;
                                    PagesInstances.CurrentRecentPosts.ReloadPosts("6");
                                    break;
                            }

                        });
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
               
            }
        }

        void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {
            try
            {
                var item = BindingContext as SharedModel.RecentMoodVM;

                if (item == null)
                    return;

                LblPostText.Text = item.Comment;
                // The time text is what follows the first '-' once the name is removed. For
                // example, "Ann - 5m" becomes " - 5m", which splits to [" ", " 5m"], so " 5m" is
                // shown. If there is no '-', the index throws, the catch logs it, and the fields
                // below stay as they were.
                LblTime.Text = item.NameTime.Replace(item.Name.Trim(), "").Split('-')[1];

                // The plain icons from the XAML are restored first, then the filled ones are set. Like and
                // hug are exclusive because FeedbackValue holds a single value.
                ImgLike.Source = _plainLike;
                ImgHug.Source = _plainHug;
                ImgComment.Source = _plainComment;
                if (item.FeedbackValue == 1) 
                    ImgLike.Source = "liked.png";
                else if (item.FeedbackValue == 2) 
                    ImgHug.Source = "huged.png";

                if (item.NumOfComments > 0)
                {
                    ImgComment.Source = "comments.png";
                }

                LblLikes.Text = item.Likes.ToString();
                // A count of 0 or 1 gets the singular word, so 0 shows "like".
                LblLikesStr.Text = item.Likes <= 1 ? "like" : "likes";

                LblComments.Text = item.NumOfComments.ToString();
                LblCommentsStr.Text = item.NumOfComments <= 1 ? "comment" : "comments";

                LblHugs.Text = item.Hugs.ToString();
                LblHugsStr.Text = item.Hugs <= 1 ? "hug" : "hugs";

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public string GetThumbImage( string url )
        {
            try
            {
                Uri uri = new Uri(url);
                var query = HttpUtility.ParseQueryString(uri.Query);

                var vedioId = string.Empty;

                if (query.AllKeys.Contains("v"))
                {
                    vedioId = query["v"];
                }
                else
                {
                    vedioId = uri.Segments.Last();
                }

                // An empty id gives an empty string, as does any URL that fails to parse.
                if (string.IsNullOrEmpty(vedioId))
                    return "";

                var url1 = "http://img.youtube.com/vi/" + vedioId + "/maxresdefault.jpg";

                return url1;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        void MsgImg_Success(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e)
        {
        }

        void CachedImage_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
        {
        }

        async Task SubmitFeedback(int action, SharedModel.RecentMoodVM Post)
        {
            // One flag covers both likes and hugs, so the first one sent on a post blocks the
            // other as well.
            if (Post.FeedBackSent)
                return;

            // new Guid throws if any of these id strings is not a GUID. That happens before the
            // flag or the UI is changed.
            Dictionary<string, object> dic = new Dictionary<string, object>()
                    {
                        { "PostId", new Guid(Post.Id) },
                        { "Action", action.ToString() },
                        { "UserId", new Guid(Post.UserId)},
                        {"FeedbackUserId",new Guid(App.CurrentUserId) },
                        {"Content","" }

                    };

            // The flag is set, and the counts and icons are changed, before the server call. The
            // UI shows the new feedback even while the request is still running.
            Post.FeedBackSent = true;
            App.ShowPoints();
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (action)
                {
                    case 1:
                        Post.FeedbackValue = 1;

                        ImgLike.Source = "liked.png";
                        Post.Likes++;
                        LblLikes.Text = Post.Likes.ToString();

                        // After the increment the count is at least 1, and this sets the plural
                        // word without checking the count. For example, a count going from 0 to 1
                        // shows "1 likes" until the next binding change, which shows "1 like".
                        LblLikesStr.Text = "likes";
                        break;

                    case 2:
                        Post.FeedbackValue = 2;
                        ImgHug.Source = "huged.png";

                        Post.Hugs++;
                        LblHugs.Text = Post.Hugs.ToString();
                        LblHugsStr.Text = "hugs";
                        break;

                    case 3:

                        // Action 3 marks the comment icon and adds one to NumOfComments, in the
                        // same way likes and hugs are handled.
                        ImgComment.Source = "comments.png";
                        
                        Post.NumOfComments++;
                        LblComments.Text = Post.NumOfComments.ToString();
                        LblCommentsStr.Text = "comments";
                        
                        break;
                }


            });

            // The request is awaited after the main-thread update has been queued, so the UI
            // change does not wait for the server.
            var res = await PostsOperations.Instance.SubmitFeedback(dic);
        }

    }
}

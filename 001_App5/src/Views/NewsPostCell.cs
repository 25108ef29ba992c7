/*
 * Renders one feed post from a RecentMoodVM binding context and turns taps on its parts into
 * actions. ViewCell_BindingContextChanged fills the labels, feedback icons and post image whenever
 * a new item is bound. PostTapped reads the tap's string parameter and does one of several things:
 * opens links, popups, pages or the photo viewer, deletes the post after confirmation, or sends a
 * like or hug. Likes and hugs go through SubmitFeedback, which updates the bound item and labels
 * on the main thread before calling PostsOperations. Profile and chat actions write the target
 * user into static App fields before pushing a page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using App5.ViewModelOperations;
using App5.Views.Popups;
using App5.Views.Users;
using FFImageLoading.Forms;
using static FFImageLoading.Forms.CachedImageEvents;
using FFImageLoading.Work;
using Rg.Plugins.Popup.Services;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPostCell : ContentView
    {
        /// <summary>
        /// Fallback source for CachedImage_Error: when it holds a maxresdefault image path, a
        /// failed load retries with the smaller default image; the constructor sets it to empty.
        /// </summary>
        private string _thumbnail;
        public NewsPostCell()
        {
            // A failure in InitializeComponent is swallowed, so the cell can exist without its
            // named controls.
            try
            {
                InitializeComponent();
                _thumbnail = string.Empty;
            }
            catch (Exception e)
            {
                //ignored
            }
        }
        void PostTapped(object sender, System.EventArgs args)
        {
            try
            {
                // The gesture's CommandParameter chooses the action; a tap without a parameter
                // throws here, and the outer catch ends the handler silently.
                var Tag = (((TappedEventArgs) args).Parameter).ToString();
                var item = BindingContext as RecentMoodVM;

                if (item == null)
                {
                    return;
                }
                switch (Tag)
                {
                    case "OpenLink":
                        if (!string.IsNullOrEmpty(item.NewsUrl))
                        {
                            AppHelper.IsShowingPhoto = true;
                            Device.OpenUri(new Uri(item.NewsUrl, UriKind.Absolute));
                        }
                        break;
                    case "Settings":
                        // The popup is pushed from a thread-pool task, not from the tap handler
                        // itself.
                        Task.Run(async () =>
                        {
                            AppHelper.IsShowingPhoto = true;
                    
                            await PopupNavigation.Instance.PushAsync(new PostOptionsPopup(item));
                        });
                        break;
                    case "DeletePost":
                        Task.Run(async () =>
                        {
                            // DisplayAlert is marshalled back to the main thread, and DeletePost
                            // runs only when the user answers Yes.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                if (await App.Current.MainPage.DisplayAlert("Sure?",
                                    "Are you sure you want to delete " + item.Name + "'s post?",
                                    "Yes", "No"))
                                {
                                    await PostsOperations.Instance.DeletePost(item.Id);
                                }

                            });
                        });
                        break;
                    case "Like":
                        // Action code 1 is a like and 2 a hug; SubmitFeedback maps the same
                        // numbers to icons and counters.
                        Task.Run(async () =>
                        {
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
                        // MediaType "1" opens VideoLink externally; any other value shows MediaUrl
                        // in the in-app PhotoViewer.
                        if (item.MediaType == "1" ) //type video
                        {
                            if (!string.IsNullOrEmpty(item.VideoLink))
                            {
                                AppHelper.IsShowingPhoto = true;
                                Device.OpenUri(new Uri(item.VideoLink, UriKind.Absolute));
                            }
                        }
                        else
                        {
                           // photo or thumbnail
                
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
                            // The name StrangerMessenger is shown on the profile as ChatRightNow;
                            // the static fields must be set before ProfileTabbedPage is pushed.
                            App.CurrentTargetedUserName = item.Name == "StrangerMessenger" ? "ChatRightNow" : item.Name;
                            App.CurrentTargetedUserId = item.UserId;

                            AppHelper.IsShowingPhoto = true;
                            Navigation.PushAsync(new ProfileTabbedPage());
                        });
                        break;
                    case "SendMessage":
                        // Unlike the other navigation cases, this one pushes ChatPage directly
                        // without BeginInvokeOnMainThread, and Name.Trim throws on a null name.
                        App.CurrentTargetedUserId = item.UserId;
                        App.CurrentTargetedUserName = item.Name.Trim();
                        App.CurrentTargetedUserImg = item.UserImg;
                        Navigation.PushAsync(new ChatPage());

                        break;
                    case "Comment":
                        if (item == null)
                        {
                            return;
                        }

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            AppHelper.IsShowingPhoto = true;
                            Navigation.PushModalAsync(new PostPage(item.Id));
                        });
                        break;                
                    case "ViewTag":
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Retargets the shared recent-posts page to this post's mood or
                            // interest topic and reloads it; other post types do nothing.
                            if (item.PostType == PostType.Mood)
                            {
                                PagesInstances.CurrentRecentPosts._currentTopicId = item.MoodId;
                                PagesInstances.CurrentRecentPosts._currentPostType = PostType.Mood;
                                PagesInstances.CurrentRecentPosts.ReloadPosts("5");
                            }
                            else if (item.PostType == PostType.InterestPost)
                            {
                                PagesInstances.CurrentRecentPosts._currentTopicId = item.InterestId;
                                PagesInstances.CurrentRecentPosts._currentPostType = PostType.InterestPost;
                                PagesInstances.CurrentRecentPosts.ReloadPosts("6");
                            }
                        });
                    }
                        break;
                }
            }
            catch (Exception)
            {
                //ignore
            }

        }

        private void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {
            try
            {
                // Clears the previous image first so a reused cell never shows the last post's
                // picture when the new item has no MediaUrl or returns early.
                ImgPostImage.Source = null;

                var item = BindingContext as RecentMoodVM;

                if (item == null)
                {
                    return;
                }

                // Takes the text between the first and second hyphen, e.g. "Anna-5m ago" gives "5m
                // ago"; with no hyphen the index throws, the catch logs it, and the remaining
                // labels keep their old values.
                LblTime.Text = item.NameTime.Split('-')[1];

                ImgLike.Source = (item.FeedbackValue == 1 ? "liked.png" : "like.png");
                ImgHug.Source = (item.FeedbackValue == 2 ? "huged.png" : "hug.png");

                ImgComment.Source = (item.NumOfComments > 0 ? "comments.png" : "comment.png");

                LblLikes.Text = item.Likes.ToString();
                // Singular is used for 0 and 1 likes or hugs ("0 like", "1 like", "2 likes"), but
                // comments use singular only at exactly 1 ("0 comments", "1 comment").
                LblLikesStr.Text = item.Likes <= 1 ? "like" : "likes";
                LblComments.Text = item.NumOfComments.ToString();
                LblCommentsStr.Text = item.NumOfComments == 1 ? "comment" : "comments";
                LblHugs.Text = item.Hugs.ToString();
                LblHugsStr.Text = item.Hugs <= 1 ? "hug" : "hugs";
        
                if (!string.IsNullOrEmpty(item.MediaUrl))
                {
                    ImgPostImage.Aspect = Aspect.AspectFill;
                    ImgPostImage.Source = item.MediaUrl;
                    // Downloaded media stays in the image cache for six hours.
                    ImgPostImage.CacheDuration = TimeSpan.FromHours(6);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }

        }

        /// <summary>
        /// Builds a YouTube thumbnail path from a video URL: the v query value wins, otherwise the
        /// last path segment is used. A watch URL with v=abc gives the maxresdefault.jpg image in
        /// the vi/abc folder, and so does a short URL whose path ends in abc.
        /// </summary>
        public string GetThumbImage(string url)
        {
            try
            {
                var myUri = new Uri(url);
                var query = HttpUtility.ParseQueryString(myUri.Query);
                string ytId = string.Empty;
                if (query.AllKeys.Contains("v"))
                {
                    ytId = query["v"];
                }
                else
                {
                    ytId = myUri.Segments.Last();
                }
             
                // An empty id or any parse failure (e.g. a relative or malformed URL throwing in
                // the Uri constructor) yields an empty string instead of a URL.
                if (string.IsNullOrEmpty(ytId))
                {
                    return "";
                }
                return "http://img.youtube.com/vi/"+ ytId + "/maxresdefault.jpg";
            }
            catch (Exception e)
            {
               
                return "";
            }
        }
        private void MsgImg_Success(object sender, SuccessEventArgs e)
        {                     
            double height = ImgPostImage.HeightRequest;
            int downsampleHeight = (int)ImgPostImage.DownsampleHeight;        
            double height2 = ImgPostImage.Height;
        }
        private void CachedImage_Error(object sender, ErrorEventArgs e)
        {
            try
            {
                // Only maxresdefault paths are retried, and the retry swaps in the default image
                // name, so an error on the lower-resolution image does not trigger another
                // replacement.
                if (!string.IsNullOrEmpty(this._thumbnail) && this._thumbnail.Contains("maxresdefault"))
                {
                    ImgPostImage.Source = this._thumbnail.Replace("maxresdefault", "default");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends one like or hug per bound post item and updates the cell first. The Guid
        /// constructors throw on ids that are not GUID strings, and this happens before
        /// FeedBackSent is set, so a malformed id leaves the post unchanged.
        /// </summary>
        private async Task SubmitFeedback(int action, RecentMoodVM Post)
        {
            if (Post.FeedBackSent)
            {
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                {"PostId", new Guid(Post.Id)},
                {"Action", action.ToString()},
                {"UserId", new Guid(Post.UserId)},
                {"FeedbackUserId", new Guid(App.CurrentUserId)},
                {"Content", ""}
            };


            // Setting the flag before the request means a second tap, even on the other button, is
            // ignored while the first is still pending.
            Post.FeedBackSent = true;
            App.ShowPoints();
            Device.BeginInvokeOnMainThread(() =>
                {
                    // Case 3 raises the comment count and icon, but PostTapped only calls this
                    // method with 1 or 2.
                    switch (action)
                    {
                        case 1:
                            Post.FeedbackValue = 1;
                            ImgLike.Source = "liked.png";
                            Post.Likes++;
                            LblLikes.Text = Post.Likes.ToString();
                            // The plural is fixed here because the count has just been
                            // incremented; this assumes the post was bound with at least 1 like
                            // before the tap.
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
                            ImgComment.Source = "comments.png";
                            Post.NumOfComments++;
                            LblComments.Text = Post.NumOfComments.ToString();
                            LblCommentsStr.Text = "comments";
                            break;
                    }
                }
            );

            // The icons and counters were changed before this request, so the cell shows the
            // feedback whether or not the server answers Succeeded.
            string success = await PostsOperations.Instance.SubmitFeedback(parameters) == "Succeeded" ? "true" : "false";
        }
    }
}

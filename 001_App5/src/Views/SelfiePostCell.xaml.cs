/*
 * Shows one post, bound as a RecentMoodVM, inside a list cell. When the binding changes, it fills
 * in the like, hug and comment icons and counts and loads the post image; for MediaType "1" it
 * loads a thumbnail derived from the media URL instead. Tap gestures pass a string parameter that
 * PostTapped switches on to open popups, viewers or pages, to delete the post after confirmation,
 * or to send feedback. SubmitFeedback updates the bound post and labels on the main thread before
 * the server request is awaited. _thumbnail links the binding handler to the image error handler,
 * which retries with a lower-resolution thumbnail.
 */
using System;
using FFImageLoading.Transformations;
using Plugin.Badge.Abstractions;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Application = Xamarin.Forms.Application;
using AppHelper = App5.Views.AppHelper;
using Tag = Plugin.ImageEdit.Tag;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using App5.Views.Users;
using Rg.Plugins.Popup.Pages;
using App5.Views.Popups;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelfiePostCell
    {
        /// <summary>
        /// Set to the derived thumbnail URL each time a MediaType "1" post is bound, so
        /// CachedImage_Error can build its fallback from it.
        /// </summary>
        private string _thumbnail;

        public SelfiePostCell()
        {
            try
            {
                InitializeComponent();
                _thumbnail = string.Empty;
            }
            catch (Exception exc) { }
        }

        private void PostTapped(object sender, EventArgs args)
        {
            try
            {

                // The gesture's parameter string picks the action; a null parameter or a different
                // EventArgs type throws here and ends in the outer catch.
                var type = ((TappedEventArgs)args).Parameter.ToString();
                var item = BindingContext as RecentMoodVM;
                if (item == null)
                    return;
                switch (type)
                {
                    case "Settings":
                        // The popup push runs on a thread-pool task, and IsShowingPhoto is raised
                        // before it.
                        Task.Run(async () =>
                        {
                            AppHelper.IsShowingPhoto = true;
                            await PopupNavigation.Instance.PushAsync(new PostOptionsPopup(item), true);
                        });
                        break;

                    case "DeletePost":
                        Task.Run(async () =>
                        {
                            // The confirmation alert is marshalled to the UI thread, and
                            // DeletePost runs only when the user answers "Yes".
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                if (await Application.Current.MainPage.DisplayAlert("Sure?", "Are you sure you want to delete " + item.Name + "'s post?", "Yes", "No"))
                                    await PostsOperations.Instance.DeletePost(item.Id);
                            });
                        });
                        break;

                    // The action codes 1 (like) and 2 (hug) match the cases in SubmitFeedback,
                    // which also updates the comment count for code 3.
                    case "Like":                        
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
                        // MediaType "1" posts open VideoLink through Device.OpenUri and do nothing
                        // when it is empty; every other type shows MediaUrl in a modal
                        // PhotoViewer.
                        if (item.MediaType == "1")
                        {
                            if (!string.IsNullOrEmpty(item.VideoLink))
                            {
                                AppHelper.IsShowingPhoto = true;
                                Device.OpenUri(new Uri(item.VideoLink, UriKind.Absolute));
                            }  

                        }
                        else
                            Device.BeginInvokeOnMainThread(() =>
                                {
                                    AppHelper.IsShowingPhoto = true;
                                    Navigation.PushModalAsync(new PhotoViewer(item.MediaUrl));
                                });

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
                            // The name "StrangerMessenger" is stored as "ChatRightNow"; App's
                            // static target fields are assigned before ProfileTabbedPage is
                            // pushed.
                            App.CurrentTargetedUserName = item.Name == "StrangerMessenger" ? "ChatRightNow" : item.Name;
                            App.CurrentTargetedUserId = item.UserId;
                            AppHelper.IsShowingPhoto = true;
                            Navigation.PushAsync(new ProfileTabbedPage());
                        });
                        break;

                    case "SendMessage":
                        // The same static target fields are set here, with the name trimmed and
                        // the image added, then ChatPage is pushed directly on the calling thread.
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
                            // The topic id and post type are assigned to the shared recent-posts
                            // page before ReloadPosts runs. Moods posts filter by MoodId and
                            // Interests posts by InterestId; other post types change nothing.
                            switch (item.PostType)
                            {
                                case PostType.Moods:
                                    PagesInstances.CurrentRecentPosts._currentTopicId = item.MoodId;
                                    PagesInstances.CurrentRecentPosts._currentPostType = PostType.Moods;
                                    PagesInstances.CurrentRecentPosts.ReloadPosts("5");

                                    break;

                                case PostType.Interests:
                                    PagesInstances.CurrentRecentPosts._currentTopicId = item.InterestId;
                                    PagesInstances.CurrentRecentPosts._currentPostType = PostType.Interests;
                                    PagesInstances.CurrentRecentPosts.ReloadPosts("6");

                                    break;
                                default:
                                    break;
                            }


                        });

                        break;




                }
            }
            catch (Exception exc) { }
        }

        private void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing the source first means a reused cell does not keep showing the previous
                // post's image, including when the new context is not a RecentMoodVM.
                ImgPostImage.Source = null;
                var post = BindingContext as RecentMoodVM;
                if (post == null)
                    return;

               

                // FeedbackValue 1 fills the like icon and 2 fills the hug icon; any other value
                // leaves both outlined. The comment icon switches once NumOfComments is above
                // zero.
                ImgLike.Source = post.FeedbackValue == 1 ? "liked.png" : "like.png";

                ImgHug.Source = post.FeedbackValue == 2 ? "huged.png" : "hug.png";

                ImgComment.Source = post.NumOfComments > 0 ? "comments.png" : "comment.png";

                LblLikes.Text = post.Likes + "";
                LblComments.Text = post.NumOfComments + "";
                LblHugs.Text = post.Hugs + "";

                if (!string.IsNullOrEmpty(post.MediaUrl))
                {
                    // The view and its decode size are both fixed at 200×200, with Aspect.Fill
                    // stretching the image to that square and caching it for six hours.
                    ImgPostImage.WidthRequest = ImgPostImage.DownsampleWidth = 200;                   
                    ImgPostImage.HeightRequest = ImgPostImage.DownsampleHeight = 200;
                    ImgPostImage.DownsampleToViewSize = true;
                    ImgPostImage.Aspect = Aspect.Fill;
                    ImgPostImage.Source = post.MediaUrl;
                    ImgPostImage.CacheDuration = TimeSpan.FromHours(6);
                    // For MediaType "1" the source is replaced by the derived thumbnail. When no
                    // thumbnail can be derived, MediaUrl and HasImage are cleared on the view
                    // model and the method returns, and Source keeps the URL assigned above.
                    if (post.MediaType == "1")
                    {

                        _thumbnail = GetThumbImage(post.MediaUrl);
                        if (string.IsNullOrEmpty(_thumbnail))
                        {
                            post.MediaUrl = "";
                            post.HasImage = false;
                            return;
                        }
                        ImgPostImage.Source = _thumbnail;

                    }
                }
            }
            catch (Exception exc) { Console.WriteLine(exc); }
        }

        public string GetThumbImage(string url)
        {
            try
            {
                // A relative or malformed URL makes the Uri constructor throw, which returns ""
                // through the catch below.
                var uri = new Uri(url);
                var obj = System.Web.HttpUtility.ParseQueryString(uri.Query);
                var id = string.Empty;
                if (obj.AllKeys.Contains("v"))
                {
                    id = obj["v"];
                }

                else
                {
                    id = uri.Segments.Last();
                }

                // An empty "v" value gives an empty id, and the caller treats that as "no
                // thumbnail".
                if (string.IsNullOrEmpty(id))
                    return "";

                return "http://img.youtube.com/vi/" + id + "/maxresdefault.jpg";
            }
            catch (Exception ex)
            {
                return "";
            }
        }



        private void MsgImg_Success(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e)
        {
        }

        private void CachedImage_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
        {
            try 
            {
                // The retry happens only when the stored thumbnail is the max-resolution variant;
                // the path becomes ".../vi/abc/default.jpg", so "maxresdefault" is no longer in
                // the image source.
                if (!string.IsNullOrEmpty(_thumbnail) && _thumbnail.Contains("maxresdefault"))
                {                    
                    ImgPostImage.Source = _thumbnail.Replace("maxresdefault", "default");
                }
            }
            catch { }
        }

     

        private async Task SubmitFeedback(int action, RecentMoodVM Post)
        {

            // Once feedback has been sent for this view model, later likes or hugs on it are
            // ignored, so a post can get only one feedback action.
            if(Post.FeedBackSent)
            {            
                return;
            }

            // Each id is parsed with the Guid constructor; a malformed id throws here, before
            // FeedBackSent is set, so the post can still receive feedback.
            var serverData = new Dictionary<string, object>
            {
                ["PostId"] = new Guid(Post.Id),
                ["Action"] = action + "",               
                ["UserId"] = new Guid(Post.UserId),
                ["FeedbackUserId"] = new Guid(App.CurrentUserId),
                ["Content"] = "",
            };
            // The flag is set before the UI update and the awaited request, so a tap that arrives
            // afterwards returns at the check above.
            Post.FeedBackSent = true;
            App.ShowPoints();            
            // Counts and icons change at once on the UI thread; for example, Likes 4 becomes 5,
            // LblLikes shows "5" and the icon switches to liked.png.
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (action)
                {
                    case 1:
                        Post.FeedbackValue = 1;
                        ImgLike.Source = "liked.png";
                        Post.Likes ++;
                        LblLikes.Text = Post.Likes + "";
                        break;
                    case 2:
                        Post.FeedbackValue = 2;
                        ImgHug.Source = "huged.png";
                        Post.Hugs ++;
                        LblHugs.Text = Post.Hugs + "";
                        break;
                    case 3:                        
                        ImgComment.Source = "comments.png";
                        Post.NumOfComments ++;
                        LblComments.Text = Post.NumOfComments + "";
                        break;
                    
                    default:
                        break;
                }

            });

            // The request is sent after the UI update has been queued, and its result is not
            // inspected here, so the local counts stay incremented either way.
            await PostsOperations.Instance.SubmitFeedback(serverData);

        }

    }
}

/*
 * A reusable post view that fills its labels and icons from a bound RecentMoodVM and turns taps
 * into navigation, popups, deletion or feedback. Each time the binding context changes,
 * ViewCell_BindingContextChanged rewrites every visual field, including the text-row height
 * captured in the constructor. PostTapped reads the tap's command parameter and dispatches on it,
 * often handing work to the main thread. SubmitFeedback updates counts on screen before it sends
 * the request. When the "1" media type holds a YouTube URL, GetThumbImage builds the preview
 * image, and CachedImage_Error swaps in a smaller thumbnail if that image fails to load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App5.ViewModelOperations;
using SharedModel;
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using App5.Views.Popups;
using App5.Views.Users;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImagePostCell  : ContentView
    {
		/// <summary>
		/// Last YouTube thumbnail URL built for this cell; CachedImage_Error reads it to pick a
		/// fallback image.
		/// </summary>
		string _thumbnail;
		/// <summary>
		/// Text-row height as laid out in XAML, kept so a row collapsed to 0 for an empty comment
		/// can be restored on a later binding.
		/// </summary>
		GridLength _postTextRowHeight;

		public ImagePostCell()
        {
            try
            {
				InitializeComponent();
				// Captured once, after InitializeComponent has created RowPostText, before any
				// binding can set the row height to 0.
				_postTextRowHeight = RowPostText.Height;
				_thumbnail = string.Empty;
			}
            catch (Exception)
            {
            }            
        }        

		private void PostTapped(object sender, EventArgs args)
        {
            try
            {
                RecentMoodVM item;
                // The XAML tap gesture's parameter names the action; if args is not
                // TappedEventArgs this throws and the outer catch swallows it.
                var command = (args as TappedEventArgs).Parameter.ToString();

                item = BindingContext as RecentMoodVM;
                if (item == null) return;

                switch (command)
                {
                    case "Settings":
                        Task.Run(async () => {
                            AppHelper.IsShowingPhoto = true;
                            await PopupNavigation.Instance.PushAsync(new PostOptionsPopup(item), true);
                        });
                        break;

                    case "DeletePost":
                        // DisplayAlert must run on the UI thread, so the confirmation is
                        // marshalled there, and the delete call only runs after the user answers
                        // "Yes".
                        Task.Run(() =>
                        {
                            Action act = async () =>
                            {
                                if (await Application.Current.MainPage.DisplayAlert("Sure?", "Are you sure you want to delete " + item.Name + "'s post?", "Yes", "No"))
                                {
                                    await PostsOperations.Instance.DeletePost(item.Id);
                                }
                            };
                            Device.BeginInvokeOnMainThread(act);
                        });
                        break;

                    case "Like":
                        Task.Run(async () => {
                            // Action code 1 marks a like and 2 a hug; SubmitFeedback ignores both
                            // once any feedback was sent for this post.
                            await SubmitFeedback(1, item);
                        });
                        break;

                    case "Hug":
                        Task.Run(async () => {
                            await SubmitFeedback(2, item);
                        });
                        break;

                    case "ViewPhoto":

                        // For media type "1" the URL opens externally through the OS; for other
                        // media types it opens in the in-app PhotoViewer.
                        if (item.MediaType == "1")
                        {
                            // The binding step clears MediaUrl when no thumbnail could be built,
                            // so such posts return here without opening anything.
                            if (string.IsNullOrEmpty(item.MediaUrl)) return;
                            AppHelper.IsShowingPhoto = true;
                            Device.OpenUri(new Uri(item.MediaUrl, UriKind.Absolute));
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
                            // The "StrangerMessenger" name is replaced before being stored as the
                            // target user name.
                            App.CurrentTargetedUserName = item.Name == "StrangerMessenger" ? "ChatRightNow" : item.Name;
                            App.CurrentTargetedUserId = item.UserId;
                            AppHelper.IsShowingPhoto = true;                            
                            Navigation.PushAsync(new ProfileTabbedPage());
                        });                        

                        break;

                    case "SendMessage":

                        // These static fields are set before ChatPage is created.
                        App.CurrentTargetedUserId = item.UserId;
                        App.CurrentTargetedUserName = item.Name.Trim();
                        App.CurrentTargetedUserImg = item.UserImg;

                        Navigation.PushAsync(new ChatPage());
                        break;

                    case "Comment":

                        if(item == null) return;

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            AppHelper.IsShowingPhoto = true;
                            Navigation.PushModalAsync(new PostPage(item.Id));
                        });                        
                        break;

                    case "ViewTag":

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            switch (item.PostType)
                            {
                                case PostType.Topic:
                                    // The shared recent-posts page gets its id and post type
                                    // first, then ReloadPosts is called; Topic posts pass MoodId
                                    // with "5", Interest posts pass InterestId with "6".
                                    PagesInstances.CurrentRecentPosts._currentTopicId = item.MoodId;
                                    PagesInstances.CurrentRecentPosts._currentPostType = PostType.Topic;
                                    PagesInstances.CurrentRecentPosts.ReloadPosts("5");
                                    break;

                                case PostType.Interest:
                                    PagesInstances.CurrentRecentPosts._currentTopicId = item.InterestId;
                                    PagesInstances.CurrentRecentPosts._currentPostType = PostType.Interest;
                                    PagesInstances.CurrentRecentPosts.ReloadPosts("6");
                                    break;

                            }
                        });
                        break;
                }


            }
            catch (Exception)
            {
            }
        }
        private void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {
            try
            {
                // The image is cleared before the null check, so a rebound cell never keeps the
                // previous post's picture, even when the new context is not a RecentMoodVM.
                ImgPostImage.Source = null;

                var item = BindingContext as RecentMoodVM;
                if (item == null) return;

                if (string.IsNullOrWhiteSpace(item.Comment)) RowPostText.Height = 0;
                else RowPostText.Height = _postTextRowHeight;

                // Removes the name, then takes the part after the first '-'; "X - 5m ago" becomes
                // " - 5m ago", and index 1 gives " 5m ago". If no '-' remains, this throws, and
                // the catch logs it, leaving the rest of the fields unset.
                LblTime.Text = item.NameTime.Replace(item.Name.Trim(), "").Split('-')[1];
                LblMood.Text = item.Mood;

                ImgLike.Source = item.FeedbackValue == 1 ? "liked.png" : "like.png";
                ImgHug.Source = item.FeedbackValue == 2 ? "huged.png" : "hug.png";
                ImgComment.Source = item.NumOfComments > 0 ? "comments.png" : "comment.png";

                LblLikes.Text = item.Likes + "";
                // Zero or one gives "like"; comments, by contrast, are singular only at exactly 1,
                // so 0 shows "comments".
                LblLikesStr.Text = item.Likes <= 1 ? "like" : "likes";
                
                LblComments.Text = item.NumOfComments + "";
                LblCommentsStr.Text = item.NumOfComments == 1 ? "comment" : "comments";

                LblHugs.Text = item.Hugs + "";
                LblHugsStr.Text = item.Hugs <= 1 ? "hug" : "hugs";

                switch (item.PostType)
                {
                    case PostType.Topic:
                        // The mood picks an icon file name; "#Good Mood" becomes "#good mood",
                        // then "#goodmood", then "goodmood", giving "smiley_goodmood.png".
                        ImgTagIcon.Source = "smiley_" + item.Mood.ToLower().Replace(" ","").Replace("#","").Trim() + ".png";
                        break;
                    case PostType.Media:
                        ImgTagIcon.Source = "smiley_media.png";
                        break;
                    default:
                        ImgTagIcon.Source = "smiley_post.png";
                        break;
                }

                if (!string.IsNullOrEmpty(item.MediaUrl))
                {
                    // Width is the screen width minus 20 and height is three quarters of it; a
                    // 400-unit screen gives 380 by 285, and the same values limit the decoded
                    // bitmap size.
                    ImgPostImage.WidthRequest = ImgPostImage.DownsampleWidth = (int)App.CurrentAndroidOptions.CurrentScreenWidth - 20;
                    ImgPostImage.HeightRequest = ImgPostImage.DownsampleHeight = 0.75 * ImgPostImage.WidthRequest;
                    ImgPostImage.Aspect = Aspect.AspectFit;

                    ImgPostImage.Source = item.MediaUrl;
                    ImgPostImage.CacheDuration = TimeSpan.FromHours(6);

                    if(item.MediaType == "1")
                    {
                        
                        // For type "1" the media URL is treated as a YouTube link and its
                        // thumbnail replaces the image.
                        _thumbnail = GetThumbImage(item.MediaUrl);

                        if (string.IsNullOrEmpty(_thumbnail))
                        {
                            // When no thumbnail can be built, the media fields on the view model
                            // itself are cleared, which later stops the ViewPhoto tap from opening
                            // it.
                            item.MediaUrl = "";
                            item.HasImage = false;
                        }
                        else
                        {
                            ImgPostImage.Source = _thumbnail;
                            ImgTagIcon.Source = "utube.png";
                            ImgYoutubeIcon.IsVisible = true;
                        }
                            
                        
                    }
                }



            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

		/// <summary>
		/// Takes the video id from the "v" query value, as in "watch?v=abc", or else from the last
		/// path segment, as in "youtu.be/abc". It returns the max-resolution thumbnail URL, or an
		/// empty string when the id is empty or the URL cannot be parsed.
		/// </summary>
		public string GetThumbImage(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				var query = System.Web.HttpUtility.ParseQueryString(uri.Query);
				string videoId = string.Empty;

				if (query.AllKeys.Contains("v"))
				{
					videoId = query["v"];
				}
				else
				{
					videoId = uri.Segments.Last();
				}
                if (string.IsNullOrEmpty(videoId)) return "";
				return "http://img.youtube.com/vi/" + videoId + "/maxresdefault.jpg";
			}
			catch (Exception ex)
			{
                return "";
			}
		}

        /// <summary>
        /// Image load success needs no handling here.
        /// </summary>
        private void MsgImg_Success(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e)
        {
            
        }

		private void CachedImage_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
		{
            try
            {
				// Only a URL built by GetThumbImage contains "maxresdefault"; it is retried once
				// with the "default" thumbnail name, and that name no longer matches, so a second
				// failure does not loop.
				if (!string.IsNullOrEmpty(_thumbnail) && _thumbnail.Contains("maxresdefault"))
				{
					ImgPostImage.Source = _thumbnail.Replace("maxresdefault", "default");
				}
			}
            catch
            {
                
            }			
		}

		private async Task SubmitFeedback(int action,RecentMoodVM Post)
        {
            // Only one feedback per post is allowed; the flag is set before the network call, so
            // repeated taps during the request are also ignored.
            if (Post.FeedBackSent == true)
                return;

            Dictionary<string, object> request = new Dictionary<string, object>()
            {
                 {"PostId", new Guid(Post.Id)}, {"Action",action.ToString()}, {"UserId", new Guid(Post.UserId)},
                 {"FeedbackUserId",new Guid(App.CurrentUserId)},{"Content",""}
            };
            Post.FeedBackSent = true;
            App.ShowPoints();

            // Counts and icons change on screen straight away, before the server replies; code 3
            // only bumps the comment counter, and PostTapped never passes it.
            Device.BeginInvokeOnMainThread(()=>  {
                switch (action)
                {
                    case 1:
                        Post.FeedbackValue = 1;
                        ImgLike.Source = "liked.png";
                        Post.Likes++;
                        LblLikes.Text = Post.Likes+"";
                        LblLikesStr.Text = "likes";
                        break;
                    case 2:
                        Post.FeedbackValue = 2;
                        ImgHug.Source = "huged.png";
                        Post.Hugs++;
                        LblHugs.Text = Post.Hugs + "";
                        LblHugsStr.Text = "hugs";
                        break;
                    case 3:
                        ImgComment.Source = "comments.png";
                        Post.NumOfComments++;
                        LblComments.Text = Post.NumOfComments + "";
                        LblCommentsStr.Text = "comments";
                        break;
                }
            });

            // The reply is compared with "Succeeded", but the on-screen changes above stay in
            // place whatever the result.
            string feedbackResponse = await PostsOperations.Instance.SubmitFeedback(request);
            bool succeeded = feedbackResponse == "Succeeded";
        }
    }
}

/*
 * Renders one post held in its BindingContext as a PostFinalEntity and turns taps into actions.
 * Like and hug taps run SubmitFeedback off the UI thread. It raises the post's counter and icon at
 * once on the main thread, sends the feedback, and rolls the change back with an alert if the
 * reply is null. Other taps open the post's likes, hugs or comments page, the author's profile or
 * photo, the post media or the shared options popup, or reload the feed by the post's interest or
 * mood. Handlers read BindingContext at tap time and show an alert when it is not a
 * PostFinalEntity.
 */
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeelingPostCell : ContentView
    {
        private bool _loaded;

        public FeelingPostCell()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// When an image fails and its ClassId contains "maxresdefault", its Source is swapped for
        /// the bundled YoutubeDefault.jpg; other failures keep the failed image. The swap is queued
        /// on the main thread because Source is a UI property.
        /// </summary>
        private void CachedImage_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
        {
            try
            {
                if (((CachedImage)sender).ClassId.Contains("maxresdefault"))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                         ((CachedImage)sender).Source = "YoutubeDefault.jpg";
                    });
                }
            }
            catch { }
        }

        /// <summary>
        /// Action 1 is a like, 2 a hug and 3 a comment. FeedBackSent works as a per-post guard: it
        /// is set before the request and cleared only when the request fails. After one successful
        /// feedback, later calls for that post return at once.
        /// </summary>
        async Task SubmitFeedback(int action, PostFinalEntity Post)
        {
            if (Post.FeedBackSent.Value)
                return;
            // UserId is the post's author and FeedbackUserId the current user. Both strings go
            // through new Guid, which throws FormatException if either is not in GUID form.
            var content = new Dictionary<string, object>();
            content.Add("PostId", Post.PostID);
            content.Add("Action", action.ToString());
            content.Add("UserId", new Guid(Post.UserId));
            content.Add("FeedbackUserId", new Guid(App.CurrentUserId));
            content.Add("Content", "");
            content.Add("UserName", App.CurrentUserName);

            // These values are captured before the optimistic update so that a failed request can
            // put them back exactly.
            var oldFeedbackValue = Post.FeedbackValue;
            var oldLikeImg = Post.LikeImg;
            var oldHugImg = Post.HugImg;
            var oldCommentImg = Post.CommentImg;
             // The flag is set before the request is awaited, so a second tap arriving while the
             // request is in flight stops at the guard above.
             Post.FeedBackSent = true;
            App.ShowPoints();
            // BeginInvokeOnMainThread only queues this block, so the request below may start
            // before the counters change on screen. Both the bound Post properties and the labels
            // are written directly.
            Device.BeginInvokeOnMainThread(() =>
            {

                switch (action)
                {
                    // Example: with Likes at 4, a like sets FeedbackValue to 1, switches the icon
                    // to liked.png and shows "5". The comment case changes no FeedbackValue.
                    case 1:
                        Post.FeedbackValue = 1;
                        Post.LikeImg = "liked.png";
                        Post.Likes++;
                        LblLikes.Text = Post.Likes.ToString();                      
                        break;
                    case 2:

                        Post.FeedbackValue = 2;
                        Post.HugImg = "huged.png";
                        Post.Hugs++;
                       
                        LblHugs.Text = Post.Hugs.ToString();
                       
                        break;
                    case 3:
                        Post.CommentImg = "comments.png";
                        Post.NumOfComments++;
                        LblComments.Text = Post.NumOfComments.ToString();
                        break;


                }
                return;
            });
            // A null result means failure. Any other string counts as sent, and the optimistic
            // change stays.
            var result = await PostsOperations.Instance.SubmitFeedback(content);
            // A failed request answers null: the optimistic change is undone and the user is told.
            if (result == null)
            {
                // The rollback undoes exactly one step per action, so 5 likes return to 4, and the
                // saved icon and FeedbackValue are restored.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    switch (action)
                    {
                        case 1:
                            Post.FeedbackValue = oldFeedbackValue;
                            Post.LikeImg = oldLikeImg;
                            Post.Likes--;
                            LblLikes.Text = Post.Likes.ToString();
                            break;
                        case 2:
                            Post.FeedbackValue = oldFeedbackValue;
                            Post.HugImg = oldHugImg;
                            Post.Hugs--;
                            LblHugs.Text = Post.Hugs.ToString();
                            break;
                        case 3:
                            Post.CommentImg = oldCommentImg;
                            Post.NumOfComments--;
                            LblComments.Text = Post.NumOfComments.ToString();
                            break;
                    }
                    // Clearing the guard lets the user tap again to retry.
                    Post.FeedBackSent = false;
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            // Only the reply "Succeeded" refreshes the user's points. Any other non-null reply
            // leaves FeedBackSent true, with no points refresh.
            if (result == "Succeeded")
                await App.UpdatePoints();
             
        }
        /// <summary>
        /// The second argument to OpenPostPage is 3 here, 1 for likes and 2 for hugs, the same
        /// numbers SubmitFeedback uses for its actions.
        /// </summary>
        private void ViewComments_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;
            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => {
                await App.OpenPostPage(item.PostID, 3, item.UserId);
            });
        }

        private void SendHug_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;
            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            // Task.Run lets the tap handler return at once. SubmitFeedback reaches the screen only
            // through its own BeginInvokeOnMainThread calls.
            Task.Run(async () => { await SubmitFeedback(2, item); });
        }

        private void SendLike_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;
            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            // Same flow as the hug tap, with action 1.
            Task.Run(async () => { await SubmitFeedback(1, item); });
        }

        /// <summary>
        /// Opens the post's MediaUrl outside the app after setting AppHelper.IsShowingPhoto. The
        /// Uri constructor throws UriFormatException if MediaUrl is not an absolute URI.
        /// </summary>
        private void YoutubeIcon_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;

            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => {
                AppHelper.IsShowingPhoto = true;
                await Launcher.OpenAsync(new Uri(Post.MediaUrl, UriKind.Absolute));
            });
        }

        private void ViewMood_Tapped(object sender, EventArgs e)
        {
            if (!(BindingContext is PostFinalEntity Post))
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => {
            });
        }

        /// <summary>
        /// The whole body runs on the main thread. One popup instance from PagesInstances serves
        /// every cell, so ReInitiateContent must fill it with this post before PushAsync shows it.
        /// Otherwise it would show whichever post was loaded last.
        /// </summary>
        private void ViewSettings_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (!(BindingContext is PostFinalEntity post))
                    {
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }
                    PagesInstances.postOptionsPopup.ReInitiateContent(post);
                    await PopupNavigation.Instance.PushAsync(PagesInstances.postOptionsPopup,true);
                }
                catch { }
            });
        }

      

        /// <summary>
        /// The author's display name and user id are passed to App.OpenUserProfile.
        /// </summary>
        private void ViewProfile_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (!(BindingContext is PostFinalEntity Post))
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                    return;
                }

                await App.OpenUserProfile(Post.Name, Post.UserId);
            });
        }
        /// <summary>
        /// Opens the author's image in the photo viewer, passing true where ViewPostPhoto_Tapped
        /// passes false.
        /// </summary>
        private void ViewUserPhoto_Tapped(object sender, EventArgs e)
        {
            if (!(BindingContext is PostFinalEntity Post))
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            App.OpenPhotoViewer(Post.UserImg, true);
        }
        private void ViewLikes_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;
            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => {
                await App.OpenPostPage(item.PostID, 1, item.UserId);
            });
        }
        private void ViewHugs_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;
            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => {
                await App.OpenPostPage(item.PostID, 2, item.UserId);
            });
        }
        /// <summary>
        /// An interest takes precedence over a mood. When InterestId is non-empty, the shared posts
        /// page reloads as HShushtagPost filtered by that interest. Otherwise it reloads as
        /// FeelingPosts filtered by MoodId.
        /// </summary>
        private void LblMoodTap_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (!(BindingContext is PostFinalEntity Post))
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                    return;
                }


                if (!string.IsNullOrEmpty(Post.InterestId))
                {
                    PagesInstances.PostsPage.ReloadPosts(PostType.HShushtagPost, Post.InterestId);
                }
                else
                {
                    PagesInstances.PostsPage.ReloadPosts(PostType.FeelingPosts, Post.MoodId);
                }
            });
        }

        /// <summary>
        /// MediaType 1 opens MediaUrl outside the app, as the YouTube icon does. Any other value
        /// shows it in the in-app photo viewer.
        /// </summary>
        private void ViewPostPhoto_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;
            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => {
                if (item.MediaType == 1)
                {
                    await Launcher.OpenAsync(new Uri(item.MediaUrl, UriKind.Absolute));
                }
                else
                    App.OpenPhotoViewer(item.MediaUrl, false);
            });
        }

    }
}

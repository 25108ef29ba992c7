/*
 * A post card view whose tap handlers read the bound PostFinalEntity from BindingContext. Each one
 * then opens a page, link, photo viewer or popup, or sends feedback on the post. Any handler that
 * needs the post shows an alert and stops when the binding context is not a PostFinalEntity.
 * Feedback taps hand the work to SubmitFeedback on a background task. It updates the post and its
 * count labels at once on the main thread, then awaits PostsOperations and undoes those changes if
 * the call answers null. The userId field is set in the constructor and goes into every feedback
 * request and every OpenPostPage call.
 */
using FFImageLoading.Forms;
using static FFImageLoading.Forms.CachedImageEvents;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using SharedModel;
using Humanizer;
using App5.ViewModelOperations;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsCell : ContentView
    {
        /// <summary>
        /// Fixed identifier assigned in the constructor and parsed with new Guid in SubmitFeedback,
        /// so it must stay a valid Guid string or feedback throws before any post state changes or
        /// any request is sent.
        /// </summary>
        string userId;
        bool _loaded = false;

        public NewsCell()
        {
            try
            {
                InitializeComponent();
                userId = "F0865FF5-122C-4B4B-9A08-BB429AE9D46C";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fallback for images that fail to load: only an image whose ClassId contains
        /// "maxresdefault" is switched to the local YoutubeDefault.jpg, and any other failed image
        /// is left as it is. A null ClassId throws inside the try and is swallowed, leaving the
        /// image unchanged.
        /// </summary>
        private void CachedImage_Error(object sender, ErrorEventArgs e)
        {
            try
            {
                var CachedImage = (CachedImage)sender;
                if (CachedImage.ClassId.Contains("maxresdefault"))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CachedImage.Source = "YoutubeDefault.jpg";
                    });
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Optimistic feedback: the post and labels change first, the server is asked next, and a
        /// null result restores the saved values. While FeedBackSent is true, every later call for
        /// that post returns at once whatever the action, so a second like tap cannot count twice.
        /// Action 1 raises Likes and action 3 raises NumOfComments. Any other action, such as 2
        /// from SendHug_Tapped, changes nothing locally but is still sent.
        /// </summary>
        private async Task SubmitFeedback(int action, PostFinalEntity Post)
        {

            // FeedBackSent is a nullable bool here, and .Value requires it to hold a value before
            // this guard can be read.
            if (Post.FeedBackSent.Value)
                return;
            // Content is sent empty, UserId is the cell's fixed id, and FeedbackUserId and
            // UserName come from the signed-in user kept on App.
            Dictionary<string, object> InsertfeedBackDict = new Dictionary<string, object>();
            InsertfeedBackDict.Add("PostId", Post.PostID);
            InsertfeedBackDict.Add("Action", action.ToString());
            InsertfeedBackDict.Add("UserId", new System.Guid(userId));
            InsertfeedBackDict.Add("FeedbackUserId", new System.Guid(App.CurrentUserId));
            InsertfeedBackDict.Add("Content", "");
            InsertfeedBackDict.Add("UserName", App.CurrentUserName);
            // Old values are captured before any change so the failure branch can put back exactly
            // what the card showed, such as the LikeImg that was there before "liked.png".
            var oldFeedbackValue = Post.FeedbackValue;
            var oldLikeImg = Post.LikeImg;
            var oldCommentImg = Post.CommentImg;
            // Set before the await so a tap that arrives while the request is in flight is
            // rejected by the guard above.
            Post.FeedBackSent = true;
            App.ShowPoints();
            // This method runs inside Task.Run, so changes to the post and the labels are queued
            // to the main thread. LblLikes and LblComments are set directly alongside the post's
            // counts.
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (action)
                {
                    case 1:
                        Post.FeedbackValue = 1;
                        Post.LikeImg = "liked.png";
                        // Worked example: Likes 4 becomes 5 and LblLikes shows "5". If the request
                        // fails, the rollback subtracts one and the label shows "4" again.
                        Post.Likes += 1;
                        LblLikes.Text = Post.Likes.ToString();
                        break;
                    case 3:
                        Post.CommentImg = "comments.png";
                        Post.NumOfComments += 1;
                        LblComments.Text = Post.NumOfComments.ToString();
                        break;
                    default:
                        break;
                }
            });
            // Only a null result counts as failure. Any non-null answer keeps the optimistic
            // change and leaves FeedBackSent true for the life of this post object.
            var result = await PostsOperations.Instance.SubmitFeedback(InsertfeedBackDict);
            // A failed request answers null: the optimistic change is undone and the user is told.
            if (result == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    switch (action)
                    {
                        case 1:
                            Post.FeedbackValue = oldFeedbackValue;
                            Post.LikeImg = oldLikeImg;
                            Post.Likes -= 1;
                            LblLikes.Text = Post.Likes.ToString();
                            break;
                        case 3:
                            Post.CommentImg = oldCommentImg;
                            Post.NumOfComments -= 1;
                            LblComments.Text = Post.NumOfComments.ToString();
                            break;
                        default:
                            break;
                    }
                    // Cleared only on failure, so the user can tap again after the alert.
                    Post.FeedBackSent = false;
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
            }
        }

        #region Events

        /// <summary>
        /// Opens the post page with mode 3, the same code SubmitFeedback uses for comments, passing
        /// the cell's userId.
        /// </summary>
        private void ViewComments_Tapped(object sender, EventArgs e)
        {
            var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(Post_FinalVM.PostID, 3,userId);
            });
        }

        private void SendHug_Tapped(object sender, EventArgs e)
        {
            var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            // Fire-and-forget: the tap returns at once and this handler does not observe the
            // task's exceptions. Action 2 sends feedback and sets the guard but changes no
            // counters on the card.
            _ = Task.Run(async () =>
            {
                await SubmitFeedback(2, Post_FinalVM);
            });
        }

        private void SendLike_Tapped(object sender, EventArgs e)
        {
            var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            // Runs off the UI thread, so SubmitFeedback's own main-thread dispatch is what lets it
            // touch LblLikes.
            _ = Task.Run(async () =>
            {
                await SubmitFeedback(1, Post_FinalVM);
            });
        }

        /// <summary>
        /// MediaUrl must be an absolute URI, otherwise new Uri throws inside the queued callback.
        /// AppHelper.IsShowingPhoto is set before the launcher opens the link.
        /// </summary>
        private void YoutubeIcon_Tapped(object sender, EventArgs e)
        {
            var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () =>
            {
                AppHelper.IsShowingPhoto = true;
                await Launcher.OpenAsync(new Uri(Post_FinalVM.MediaUrl, UriKind.Absolute));
            });
        }

        private void ViewMood_Tapped(object sender, EventArgs e)
        {
                var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

                Device.BeginInvokeOnMainThread(async () =>
                {
                });
        }
        #endregion

        #region MorePopupOptions

        /// <summary>
        /// The shared popup instance from PagesInstances is refilled with this post before it is
        /// pushed, so it shows the options of the tapped post. Exceptions from either step are
        /// swallowed.
        /// </summary>
        private void ViewSettings_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var Post_FinalVM = (BindingContext as PostFinalEntity);
                    if (Post_FinalVM is null)
                    {
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }
                    PagesInstances.postOptionsPopup.ReInitiateContent(Post_FinalVM);
                    await PopupNavigation.Instance.PushAsync(PagesInstances.postOptionsPopup, true);
                }
                catch
                {

                }
            });
        }
        #endregion
        /// <summary>
        /// BindingContext is read when the queued callback runs, not at tap time, so the profile
        /// opened is that of the post bound at that moment.
        /// </summary>
        private void ViewProfile_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var Post_FinalVM = (BindingContext as PostFinalEntity);
                if (Post_FinalVM is null)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                    return;
                }
                await App.OpenUserProfile(Post_FinalVM.Name, Post_FinalVM.UserId);
            });
        }

        /// <summary>
        /// Unlike most handlers here, OpenPhotoViewer is called directly on the tapping thread
        /// rather than queued to the main thread.
        /// </summary>
        private void ViewUserPhoto_Tapped(object sender, EventArgs e)
        {
            var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            App.OpenPhotoViewer(Post_FinalVM.UserImg, true);
        }

        /// <summary>
        /// Mode 1 matches the action code SubmitFeedback uses for likes.
        /// </summary>
        private void ViewLikes_Tapped(object sender, EventArgs e)
        {
            var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(Post_FinalVM.PostID, 1,userId);
            });
        }

        /// <summary>
        /// Mode 2 matches the action code sent by SendHug_Tapped.
        /// </summary>
        private void ViewHugs_Tapped(object sender, EventArgs e)
        {
            var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(Post_FinalVM.PostID, 2,userId);
            });
        }

        /// <summary>
        /// Filters the shared PostsPage feed, and a non-empty InterestId takes precedence:
        /// InterestId "7" reloads with InterestOnly and "7". MoodId drives a MoodOnly reload only
        /// when InterestId is null or empty.
        /// </summary>
        private void LblMoodTap_Tapped(object sender, EventArgs e)
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                var Post_FinalVM = (BindingContext as PostFinalEntity);
                if (Post_FinalVM is null)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                    return;
                }
                if (!string.IsNullOrEmpty(Post_FinalVM.InterestId))
                {
                    PagesInstances.PostsPage.ReloadPosts(PostType.InterestOnly, Post_FinalVM.InterestId);

                }
                else
                {
                    PagesInstances.PostsPage.ReloadPosts(PostType.MoodOnly, Post_FinalVM.MoodId);

                }
            });
        }

        /// <summary>
        /// NewsUrl must be an absolute URI, because new Uri throws otherwise inside the queued
        /// callback before the launcher is reached.
        /// </summary>
        private void ViewPostPhoto_Tapped(object sender, EventArgs e)
        {
            var Post_FinalVM = (BindingContext as PostFinalEntity);
            if (Post_FinalVM is null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Launcher.OpenAsync(new Uri(Post_FinalVM.NewsUrl, UriKind.Absolute));

            });
        }
    }
}

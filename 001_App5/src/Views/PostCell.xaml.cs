/*
 * Code-behind for a feed item view that shows the post bound as its BindingContext and reacts to
 * taps on its parts. Tap handlers cast BindingContext to PostFinalEntity; when that fails they
 * show an error alert on the main thread and stop, otherwise they open a page, viewer, popup or
 * feed reload through the static App and PagesInstances helpers. Like and hug taps run
 * SubmitFeedback on a background task. SubmitFeedback updates the post and its count labels on the
 * main thread at once, sends the feedback, and undoes the change if the request answers null. The
 * post's FeedBackSent flag stops further feedback while a request is pending and after it
 * succeeds.
 */
using App5.Interfaces;
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using static FFImageLoading.Forms.CachedImageEvents;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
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
    public partial class PostCell : ContentView
    {
       
        /// <summary>
        /// Any exception from building the XAML tree is caught and discarded, so construction never
        /// throws; the named labels used by SubmitFeedback exist only when InitializeComponent
        /// succeeds.
        /// </summary>
        public PostCell()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        bool _loaded = false;
        
        /// <summary>
        /// Only images whose ClassId contains "maxresdefault" get a fallback, and their source is
        /// swapped on the main thread to the bundled YoutubeDefault.jpg. Other load failures are
        /// left as they are, and any exception here, such as a null ClassId, is swallowed.
        /// </summary>
        private void CachedImage_Error(object sender, ErrorEventArgs e)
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
        /// Action codes follow the switches below: 1 is a like, 2 a hug, 3 a comment. The method
        /// returns without sending anything when feedback was already sent or the post is marked
        /// fake. For a fake post it shows an alert first.
        /// </summary>
        async Task SubmitFeedback(int action, PostFinalEntity Post)
        {
           if (Post.FeedBackSent.Value)
              return;

           if(Post.IsFake.Value)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Not Available!", "This post has been marked as fake, we protect you from potential scam!!", "OK");
                });
                return;
            }

            // Both user id strings are parsed with new Guid, which throws if either is not in GUID
            // format. That happens before any post state is changed.
            Dictionary<string,object> dict = new Dictionary<string, object>
            {
                {"PostId" , Post.PostID},
                {"Action", action.ToString()},
                {"UserId" , new Guid(Post.UserId)},
                {"FeedbackUserId" , new Guid(App.CurrentUserId) },
                {"Content" , ""},
                {"UserName" , App.CurrentUserName}
            };

            // These values are kept for the rollback below. Counts are not kept, because the
            // rollback decrements them instead.
            var oldFeedbackValue = Post.FeedbackValue;
            var oldLikeImg = Post.LikeImg;
            var oldHugImg = Post.HugImg;
            var oldCommentImg = Post.CommentImg;
            // The flag is set before the request so that a repeat tap while the request is pending
            // stops at the first check.
            Post.FeedBackSent = true;

            // Points are shown before the outcome of the request is known.
            App.ShowPoints();

            // The optimistic update is queued to the main thread because this method runs on a
            // Task.Run thread and the labels are UI elements. For example, a like with Likes at 4
            // sets it to 5 and the label to "5". A comment changes no FeedbackValue, and an action
            // outside 1 to 3 changes nothing but is still sent.
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (action)
                {
                    case 1:
                        {
                            Post.FeedbackValue = 1;
                            Post.LikeImg = "liked.png";
                            Post.Likes++;
                            LblLikes.Text = Post.Likes.ToString();
                            break;
                        }
                    case 2:
                        {
                            Post.FeedbackValue = 2;
                            Post.HugImg = "huged.png";
                            Post.Hugs++;
                            LblHugs.Text = Post.Hugs.ToString();
                            break;
                        }
                    case 3:
                        {
                            Post.CommentImg = "comments.png";
                            Post.NumOfComments++;
                            LblComments.Text = Post.NumOfComments.ToString();
                            break;
                        }
                }
           });

            var result = await PostsOperations.Instance.SubmitFeedback(dict);
            // A failed request answers null: the optimistic change is undone and the user is told.
            if (result == null)
            {
                // The rollback is queued after the optimistic update, so it runs after it. With
                // the example above, Likes goes from 5 back to 4 and the saved image and
                // FeedbackValue return. Clearing FeedBackSent lets the user try again.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    switch (action)
                    {
                        case 1:
                            {
                                Post.FeedbackValue = oldFeedbackValue;
                                Post.LikeImg = oldLikeImg;
                                Post.Likes--;
                                LblLikes.Text = Post.Likes.ToString();
                                break;
                            }
                        case 2:
                            {
                                Post.FeedbackValue = oldFeedbackValue;
                                Post.HugImg = oldHugImg;
                                Post.Hugs--;
                                LblHugs.Text = Post.Hugs.ToString();
                                break;
                            }
                        case 3:
                            {
                                Post.CommentImg = oldCommentImg;
                                Post.NumOfComments--;
                                LblComments.Text = Post.NumOfComments.ToString();
                                break;
                            }
                    }
                    Post.FeedBackSent = false;
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            // Only the exact answer "Succeeded" refreshes points. Any other non-null answer keeps
            // the optimistic change and leaves FeedBackSent true.
            if (result == "Succeeded")
                await App.UpdatePoints();
        }

        /// <summary>
        /// Opens the post page on its comments list, passing the post id and the author's id.
        /// </summary>
        private void ViewComments_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;

            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                  await App.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(Post.PostID, PostFeedbackType.Comments, Post.UserId);
            });
        }

        /// <summary>
        /// Feedback runs on a thread-pool task so the network call does not hold the UI thread. The
        /// task is not awaited, so the handler returns at once and any exception inside it is not
        /// observed here.
        /// </summary>
        private void SendHug_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;

            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

             Task.Run(async () =>
            {
                await SubmitFeedback(2, Post);

            });
        }

        /// <summary>
        /// Same flow as the hug handler with action 1; SubmitFeedback's FeedBackSent check stops a
        /// second like while a request is pending or after it succeeds.
        /// </summary>
        private void SendLike_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;

            if(Post == null)
            {
                Device.BeginInvokeOnMainThread(async()=> 
                {
                    await App.Current.MainPage.DisplayAlert("Warning!","An error occured, please try again later","OK");
                });
                return;
            }
            
             Task.Run(async () =>
            {
                await SubmitFeedback(1, Post);
                
            });
        }

        /// <summary>
        /// AppHelper.IsShowingPhoto is set before the video viewer opens with the post's MediaUrl.
        /// </summary>
        private void YoutubeIcon_Tapped(object sender, EventArgs e)
        {

            var Post = BindingContext as PostFinalEntity;

            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                AppHelper.IsShowingPhoto = true;

                App.OpenVideoViewer(Post.MediaUrl);
            });
           
        }

        private void ViewMood_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;

            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                
            });
           
        }

        /// <summary>
        /// The cast runs inside the main-thread callback rather than before it. The shared popup
        /// instance is refilled with this post before it is pushed, so the same popup object serves
        /// every cell. Exceptions while opening it are swallowed.
        /// </summary>
        private void ViewSettings_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
               try
                {
                    var Post = BindingContext as PostFinalEntity;

                    if(Post == null)
                    {
                        await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }

                
                    PagesInstances.postOptionsPopup.ReInitiateContent(Post);
                    await PopupNavigation.Instance.PushAsync(PagesInstances.postOptionsPopup, true);
                }
                catch { }
            });
            
        }

        /// <summary>
        /// Opens the author's profile using the post's Name and UserId. The lookup and alert both
        /// run on the main thread.
        /// </summary>
        private void ViewProfile_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var Post = BindingContext as PostFinalEntity;

                if(Post == null)
                {
                    await App.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                    return;
                }

                await App.OpenUserProfile(Post.Name, Post.UserId);
            });
            
        }
        
        /// <summary>
        /// Unlike most handlers here, this one calls OpenPhotoViewer directly on the calling thread
        /// and not through BeginInvokeOnMainThread. It passes true as the second argument, where
        /// the post-photo handler passes false.
        /// </summary>
        private void ViewUserPhoto_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            
            App.OpenPhotoViewer(item.UserImg, true);
        }

        

        /// <summary>
        /// Opens the post page on its likes list.
        /// </summary>
        private void ViewLikes_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;

            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(Post.PostID, PostFeedbackType.Likes, Post.UserId);
            });
        }

        /// <summary>
        /// Opens the post page on its hugs list.
        /// </summary>
        private void ViewHugs_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;

            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(Post.PostID, PostFeedbackType.Hugs, Post.UserId);
            });
        }

        /// <summary>
        /// An interest takes priority over a mood. A non-empty InterestId reloads the shared posts
        /// page filtered by that interest; otherwise the feed is filtered by MoodId.
        /// </summary>
        private void LblMoodTap_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var Post = BindingContext as PostFinalEntity;
                
                if (Post == null)
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                    return;
                }

                if (!String.IsNullOrEmpty(Post.InterestId))
                {
                    PagesInstances.PostsPage.ReloadPosts(PostType.InterestPost,Post.InterestId);
                }
                else
                {
                    PagesInstances.PostsPage.ReloadPosts(PostType.MoodPost, Post.MoodId);
                }
            });
        }

        /// <summary>
        /// MediaType 1 hands MediaUrl to the system launcher as an absolute URI, so it opens
        /// outside the app. Any other media type opens in the in-app photo viewer.
        /// </summary>
        private void ViewPostPhoto_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;

            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                if (Post.MediaType == 1)
                {
                    await Launcher.OpenAsync(new Uri(Post.MediaUrl, UriKind.Absolute));
                }
                else
                {
                    App.OpenPhotoViewer(Post.MediaUrl, false);
                }
            });
        }
    }
}

/*
 * Shows one YouTube post in a feed and turns the taps on it into navigation, popups and like or
 * hug feedback, all read from the PostFinalEntity set as the binding context. Tap handlers that
 * need the post first check that context and show an alert when it is missing. Like and hug taps
 * run SubmitFeedback on a background task. SubmitFeedback raises the count and swaps the icon at
 * once, sends the request, and rolls the change back if no answer comes. The post's FeedBackSent
 * flag is the state shared between taps, and it lets a post take only one feedback while it stays
 * set.
 */
using App5.CustomControls;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

using SharedModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using App5.ViewModelOperations;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostsYoutubeCell : ContentView
    {
        public PostsYoutubeCell()
        {
            // Any exception from InitializeComponent is caught and dropped, so creating the cell
            // never throws.
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
               
            }
        }
        /// <summary>
        /// Runs when a thumbnail fails to load.
        /// </summary>
        private void CachedImage_Error(object sender, CachedImageEvents.ErrorEventArgs e)
        {
            try
            {
                // Only images whose ClassId contains "maxresdefault" fall back to the bundled
                // default picture; other failures keep their source. A sender that is not a
                // CachedImage gives a null cast, and the catch below absorbs that.
                if ((sender as CachedImage).ClassId.Contains("maxresdefault"))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        (sender as CachedImage).Source = "YoutubeDefault.jpg";
                    });
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Records one feedback for a post and updates the cell optimistically. Action 1 is a like,
        /// 2 a hug and 3 a comment; any other value still sends the request but changes nothing on
        /// screen.
        /// </summary>
        async Task SubmitFeedback(int action, PostFinalEntity Post)
        {
            // FeedBackSent is set below before the request goes out, so a second tap on the same
            // post returns here. Because the value is read with .Value, a null flag throws
            // instead.
            if (Post.FeedBackSent.Value)
            {
                return;
            }
            // The two Guid constructions throw on a malformed id string. That happens before
            // FeedBackSent or any count has changed, so nothing needs undoing.
            var data = new Dictionary<string, object>
            {
                {"PostId",Post.PostID },
                {"Action",action.ToString() },
                {"UserId",new Guid( Post.UserId )},
                {"FeedbackUserId", new Guid(App.CurrentUserId)},
                {"Content","" }
            };
            // These four values are kept so the null-answer branch can restore the post exactly.
            var oldFeedbackValue = Post.FeedbackValue;
            var oldLikeImg = Post.LikeImg;
            var oldHugImg = Post.HugImg;
            var oldCommentImg = Post.CommentImg;
            // The flag is set before the request goes out so that taps arriving during the await
            // are ignored.
            Post.FeedBackSent = true;
            App.ShowPoints();


            // The caller runs this method inside Task.Run, so every change to the post or the
            // labels is queued on the UI thread. Example: with Likes at 4, action 1 shows 5 and
            // the liked icon at once.
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (action)
                {
                    case 1:
                        Post.FeedbackValue = (int)FeedbackType.Like;
                        Post.LikeImg = "liked.png";
                        Post.Likes += 1;
                        LblLikes.Text = Post.Likes.ToString();
                        break;
                    case 2:
                        Post.FeedbackValue = (int)FeedbackType.Hug;
                        Post.HugImg = "huged.png";
                        Post.Hugs += 1;
                        LblHugs.Text = Post.Hugs.ToString();
                        break;
                    // A comment changes only the count and icon; FeedbackValue keeps its previous
                    // value.
                    case 3:
                        Post.CommentImg = "comments.png";
                        Post.NumOfComments += 1;
                        LblComments.Text = Post.NumOfComments.ToString();
                        break;
                    default:
                        break;
                }
            });

            // Points are refreshed only when the server answers exactly "Succeeded"; the
            // optimistic count and icon stay as they are on any other answer of the server.
            var result = await PostsOperations.Instance.SubmitFeedback(data);
            // A failed request answers null: the optimistic change is undone and the caller shows
            // the error.
            if (result == null)
            {
                // Each case reverses its own optimistic step. Continuing the example, 5 goes back
                // to 4 and the old icon returns.
                Device.BeginInvokeOnMainThread(() =>
                {
                    switch (action)
                    {
                        case 1:
                            Post.FeedbackValue = oldFeedbackValue;
                            Post.LikeImg = oldLikeImg;
                            Post.Likes -= 1;
                            LblLikes.Text = Post.Likes.ToString();
                            break;
                        case 2:
                            Post.FeedbackValue = oldFeedbackValue;
                            Post.HugImg = oldHugImg;
                            Post.Hugs -= 1;
                            LblHugs.Text = Post.Hugs.ToString();
                            break;
                        case 3:
                            Post.CommentImg = oldCommentImg;
                            Post.NumOfComments -= 1;
                            LblComments.Text = Post.NumOfComments.ToString();
                            break;
                        default:
                            break;
                    }
                    // Clearing the flag lets the user try again. It runs inside the queued
                    // callback, so the throw below can happen before the reset takes effect.
                    Post.FeedBackSent = false;
                });
                throw new System.Net.Http.HttpRequestException("Feedback not sent");
            }
            // After any answer other than null, FeedBackSent stays true, so this cell sends no
            // further feedback for the post.
            if (result == "Succeeded")
            {
                await App.UpdatePoints(null);
            }
        }
        /// <summary>
        /// Opens the shared post-options popup for this post.
        /// </summary>
        void ViewSettings_Tapped(object sender, EventArgs e)
        {
            var vm = BindingContext as PostFinalEntity;
            if (vm == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });

                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                // A "RewardPoints" message with the value "2" is published before the popup opens.
                MessagingCenter.Send<App, string>((App)Application.Current, "RewardPoints", "2");
                // The popup is one shared instance, so its content is reset to this post before
                // every push. Without this step it would still show the previous post.
                PagesInstances.postOptionsPopup.ReInitiateContent(vm);
                await PopupNavigation.Instance.PushAsync(PagesInstances.postOptionsPopup);
            });

           
        }
        /// <summary>
        /// Opens the post page on its comments view. The FeedbackType value tells the page which
        /// list to show.
        /// </summary>
        void ViewComments_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(item.PostID, (int)FeedbackType.Comment, item.UserId);
            });
           
        }
        /// <summary>
        /// Sends a hug. The request runs off the UI thread, and any exception, including the one
        /// thrown when no answer arrives, becomes a generic alert.
        /// </summary>
        void SendHug_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            // Task.Run is not awaited, so the tap handler returns at once.
            Task.Run(async () =>
            {
                try
                {
                    await SubmitFeedback((int)FeedbackType.Hug, item);
                }
                catch (Exception)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                    });
                }
            });
        }
        /// <summary>
        /// Same flow as the hug tap, but with FeedbackType.Like.
        /// </summary>
        void SendLike_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Task.Run(async () =>
            {
                try
                {
                    await SubmitFeedback((int)FeedbackType.Like, item);
                }
                catch (Exception)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                    });
                }
            });
        }
        /// <summary>
        /// Plays the post's video from its MediaUrl.
        /// </summary>
        void YoutubeIcon_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                // The flag is set before the viewer opens. ViewPostPhoto_Tapped opens the same
                // viewer without setting it.
                AppHelper.IsShowingPhoto = true;
                App.OpenVideoViewer(item.MediaUrl);
            });
        }
        void ViewMood_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
            });
        }
        /// <summary>
        /// Unlike the other handlers, this one reads the binding context inside the UI-thread
        /// callback, so both the check and the alert run there.
        /// </summary>
        void ViewProfile_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var item = BindingContext as PostFinalEntity;

                if (item == null)
                {
                    await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                    return;
                }

                // Opens the author's profile by display name and user id.
                await App.OpenUserProfile(item.Name, item.UserId);
            });
        }
        void ViewUserPhoto_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            // This call runs directly on the thread that raised the tap, without being queued on
            // the main thread. The true flag is passed through to the photo viewer unchanged.
            App.OpenPhotoViewer(item.UserImg, true);
        }
        /// <summary>
        /// Opens the post page on its likes view, using FeedbackType.Like to choose the list.
        /// </summary>
        void ViewLikes_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(item.PostID, (int)FeedbackType.Like, item.UserId);
            });
        }
        /// <summary>
        /// Opens the post page on its hugs view, using FeedbackType.Hug to choose the list.
        /// </summary>
        void ViewHugs_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.OpenPostPage(item.PostID, (int)FeedbackType.Hug, item.UserId);
            });

            
        }
        /// <summary>
        /// Opens the same video viewer as the YouTube icon, from the post's MediaUrl.
        /// </summary>
        void ViewPostPhoto_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as PostFinalEntity;

            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                App.OpenVideoViewer(item.MediaUrl);
            });
        }
    }
}

/*
 * Shows one post in a list and turns its taps into actions: the view taps open the post page in a
 * mode chosen by number, while the like and hug taps send feedback through PostsOperations.
 * SubmitFeedback updates the bound post and its labels at once, before the request, then undoes
 * the change and alerts the user if the request answers null. Every handler first reads the post
 * from BindingContext and shows an alert instead when none is bound. UI changes are pushed to the
 * main thread because feedback runs on a Task.Run worker.
 */
using FFImageLoading.Forms;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using App5.ViewModelOperations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TipsCell : ContentView
    {
        /// <summary>
        /// Fixed id set in the constructor; SubmitFeedback parses it as a Guid for the UserId
        /// field, and the view handlers pass it to App.OpenPostPage.
        /// </summary>
        string userId;
        public TipsCell()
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

        private void CachedImage_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
        {
            try
            {
                // Only image failures whose ClassId contains "maxresdefault" get the local
                // fallback image; other failed images keep their source.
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
        /// Sends one feedback record; actions 1 and 3 also change the post's counters on screen,
        /// while action 2 only sends.
        /// </summary>
        async Task SubmitFeedback(int action, PostFinalEntity Post)
        {
            if ((bool)Post.FeedBackSent)
                return;
            Dictionary<string, object> d = new Dictionary<string, object>()
            {
                {"PostId", Post.PostID},
                {"Action", action.ToString() },
                {"UserId", new Guid(userId) },
                {"FeedbackUserId", new Guid(App.CurrentUserId) },
                {"Content", "" },
                {"UserName", App.CurrentUserName }
            };
            // Kept so a failed request can restore the images and the value exactly as they were.
            var oldFeedbackValue = Post.FeedbackValue;
            var oldLikeImg = Post.LikeImg;
            var oldCommentImg = Post.CommentImg;
            // Set before the first await, so a second tap during the request returns early at the
            // check above. It is reset below if the request fails (null answer).
            Post.FeedBackSent = true;

            App.ShowPoints();

            // Optimistic update: with Likes at 4, a like sets it to 5 and the label to "5" before
            // the server answers; on failure the block below brings both back to 4.
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (action)
                {
                    case 1:
                        Post.FeedbackValue = 1;
                        Post.LikeImg = "liked.png";
                        Post.Likes++;
                        LblLikes.Text = Post.Likes.ToString();
                        break;
                    case 3:
                        Post.CommentImg = "comments.png";
                        Post.NumOfComments++;
                        LblComments.Text = Post.NumOfComments.ToString();
                        break;
                }
            });
            // Only a null answer counts as failure; any other string leaves the change in place.
            var Submitted = await PostsOperations.Instance.SubmitFeedback(d);
            // A failed request answers null: the optimistic change is undone and the user is told.
            if (Submitted == null)
            {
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
                        case 3:
                            Post.CommentImg = oldCommentImg;
                            Post.NumOfComments--;
                            LblComments.Text = Post.NumOfComments.ToString();
                            break;
                    }
                    // Cleared so the user can tap again after the failure.
                    Post.FeedBackSent = false;
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }
            bool eXP = Submitted == "Succeeded";
        }
        private void ViewComments_Tapped(object sender, EventArgs e)
        {
            // Null when the cell is not bound to a PostFinalEntity, which is reported as an error
            // instead of opening a page.
            var Post = BindingContext as PostFinalEntity;
            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () => { await App.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK"); });
                return;
            }
            // The second argument picks the list shown: 3 here, 1 in ViewLikes_Tapped and 2 in
            // ViewHugs_Tapped.
            Device.BeginInvokeOnMainThread(async () => { await App.OpenPostPage(Post.PostID, 3, userId); });
        }

        private void SendHug_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;
            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () => { await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK"); });
                return;
            }
            // Runs on a worker thread so the tap returns at once; 2 is the action code, which
            // SubmitFeedback's switch does not draw on screen.
            Task.Run(async () => { await SubmitFeedback(2, Post); });
        }
        private void SendLike_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;
            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () => { await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK"); });
                return;
            }
            // Action 1 is the like case that SubmitFeedback raises by one on screen and rolls back
            // on failure.
            Task.Run(async () => { await SubmitFeedback(1, Post); });
        }

        private void ViewLikes_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;
            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () => { await App.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK"); });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => { await App.OpenPostPage(Post.PostID, 1, userId); });
        }
        private void ViewHugs_Tapped(object sender, EventArgs e)
        {
            var Post = BindingContext as PostFinalEntity;
            if (Post == null)
            {
                Device.BeginInvokeOnMainThread(async () => { await App.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK"); });
                return;
            }
            Device.BeginInvokeOnMainThread(async () => { await App.OpenPostPage(Post.PostID, 2, userId); });
        }
    }
}

/*
 * Shows one post with its comments and lets the user add a comment, reply to one, or delete all of
 * them. Each time the page appears, LoadData fetches the post through the API client and the
 * comments through PostsOperations, each as separate main-thread work, and binds them to LvPost
 * and LvComments. SubmitComment checks the text and sends it with PostWriterId, which LoadPost
 * sets, and with any mention stored by ReplyToComment. After a successful send it clears that
 * mention and reloads. PostId must be set, either by the "id" query parameter or by the
 * constructor, before the page appears.
 */
using Humanizer;
using System;
using System.Collections.Generic;
using System.Linq;
using App5.Code;
using App5.ViewModelOperations;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(PostId), "id")]
    [QueryProperty(nameof(PostWriterId), "writerid")]
    public partial class PostPage : ContentPage
    {
        /// <summary>
        /// Used in every request the page makes: loading the post, loading comments, submitting a
        /// comment and deleting comments.
        /// </summary>
        public string PostId { get; set; }
        /// <summary>
        /// Starts from the "writerid" query parameter and is then overwritten with post.UserId once
        /// LoadPost succeeds. It is sent as UserId with each comment.
        /// </summary>
        public string PostWriterId { get; set; }

        public PostPage()
        {
            try
            {
                // Any exception from InitializeComponent is swallowed, so named elements such as
                // LvComments or TxtMsg may be left null.
                InitializeComponent();
            }
            catch
            {

            }
        }

        public PostPage(string postId) : this()
        {
            PostId = postId;
        }
        /// <summary>
        /// Mention waiting to be sent. ReplyToComment sets it, the next comment sends it, and it is
        /// reset to null only after a "Succeeded" result.
        /// </summary>
        private string _mentionedUserId;
        void LoadData()
        {
            // Both loads are queued independently, so the post and the comments may finish in
            // either order.
            LoadPost();
            LoadComments();
        }
        protected override void OnAppearing()
        {
            // Records this instance in PagesInstances.CurrentPage before loading.
            PagesInstances.CurrentPage = this;
            // Runs on every appearance, so coming back to the page refetches the post and its
            // comments.
            LoadData();
        }
        void LoadComments()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var post = await PostsOperations.Instance.GetSelectedPost(PostId);
                // With a null or empty result, the current ItemsSource and LytComments visibility
                // are left unchanged.
                if (post != null && post.Any())
                {
                    // The admin check runs once and is copied onto every comment so each row's
                    // bindings can read it.
                    bool isAdmin = AppHelper.IsAdmin();
                    foreach (var item in post)
                    {
                        item.IsAdmin = isAdmin;
                    }
                    LvComments.ItemsSource = post;
                    LytComments.IsVisible = true;
                }
            });
        }
        private void ImgSendTap_Tapped(object sender, EventArgs e)
        {
            SubmitComment();
        }
        void LoadPost()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The post is requested by the current user name and PostId.
                    var post = await ViewModelOperations.LanberaApiClient.Instance.GetRequest<PostFinalEntity>("Posts/GetPost?username=" + App.CurrentUserName + "&postId=" + PostId,false);
                    if (post != null)
                    {
                        PostWriterId = post.UserId;
                        // A null IsFake is normalized to false, and IsAds is forced to false for
                        // this page.
                        if (post.IsFake == null)
                            post.IsFake = false;

                        post.IsAds = false;
                        // The screen width minus 16 becomes FullWidth. For example, a width of 400
                        // gives 384.
                        var width = (double)App.CurrentAndroidOptions.CurrentScreenWidth - 16;
                        if (post.IsFake == null)
                            post.IsFake = false;
                        post.IsAds = false;
                        // On small phones any nonzero image row height is set to 100. A height of
                        // zero stays zero.
                        if (post.ImageRowHeight != 0 && App.IsSmallPhone)
                        {
                            post.ImageRowHeight = 100;
                        }
                        if (!string.IsNullOrEmpty(post.Hushtag))
                        {
                            // Doubled markers are collapsed, so "##travel" becomes "#travel". The
                            // tags "#media" and "#post" are then blanked out.
                            post.Hushtag = post.Hushtag.Replace("##", "#");
                            if (post.Hushtag == "#media" || post.Hushtag == "#post")
                            {
                                post.Hushtag = "";
                            }
                        }

                        post.FullWidth = width;
                        // A YouTube post gets a thumbnail built from its URL. If none can be
                        // built, the media URL is cleared and both media flags are set to false.
                        // Other posts use ThumbnailUrl for FinalMediaUrl and fall back to
                        // MediaUrl.
                        if (post.MediaType == 1)//Youtube
                        {
                            var thumbImage = GetThumbImage(post.MediaUrl);
                            if (string.IsNullOrEmpty(thumbImage))
                            {
                                post.MediaUrl = "";
                                post.HasImage = false;
                                post.HasVideo = false;

                            }
                            else
                            {
                                post.VideoThumbnail = thumbImage;
                                post.HasVideo = true;
                                post.HasImage = false;
                            }
                        }
                        else if (!string.IsNullOrEmpty(post.ThumbnailUrl))
                        {
                            post.FinalMediaUrl = post.ThumbnailUrl;
                        }
                        else if (!string.IsNullOrEmpty(post.MediaUrl))
                        {
                            post.FinalMediaUrl = post.MediaUrl;
                        }

                        // The profile thumbnail is used first and UserImg second. If both are
                        // empty, FinalProfileUrl is left unchanged.
                        if (!string.IsNullOrEmpty(post.ProfilePicThumbnail))
                        {
                            post.FinalProfileUrl = post.ProfilePicThumbnail;
                        }
                        else if (!string.IsNullOrEmpty(post.UserImg))
                        {
                            post.FinalProfileUrl = post.UserImg;
                        }
                        // The post is wrapped in a one-item list because LvPost is a bindable
                        // layout that expects a collection.
                        BindableLayout.SetItemsSource(LvPost, new List<PostFinalEntity> { post });
                    }
                    else
                    {
                        await DisplayAlert("Error", "An error occured, maybe this post has been deleted", "Ok");
                    }

                }
                catch (Exception ex)
                {
                    // A null result and a thrown exception both show the same "maybe deleted"
                    // alert.
                    await DisplayAlert("Error", "An error occured, maybe this post has been deleted", "Ok");
                }

            });
        }

        private string GetThumbImage(string url)
        {
            try
            {
                var uri = new Uri(url);
                var query = System.Web.HttpUtility.ParseQueryString(uri.Query);
                var linkId = string.Empty;
                if (query.AllKeys.Contains("v"))
                {
                    linkId = query["v"];
                }
                else
                {
                    linkId = uri.Segments.Last();
                }
                if (string.IsNullOrEmpty(linkId))
                    return "";

                return "http://img.youtube.com/vi/" + linkId + "/maxresdefault.jpg";
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        void CommentorNameTapped(object sender, EventArgs args)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The sender's BindingContext is expected to be a MoodComment. A null context
                    // ends the handler without opening a profile.
                    MoodComment moodComment = (MoodComment)((ViewCell)sender).BindingContext;
                    if (moodComment == null)
                        return;
                    await App.OpenUserProfile(moodComment.Name, moodComment.SenderId);
                });
            }
            catch (Exception ex)
            {

            }
        }
        void ProfilePicTapped(object sender, EventArgs args)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Opens the commenter's profile picture in the photo viewer.
                    MoodComment moodComment = (MoodComment)((ViewCell)sender).BindingContext;
                    if (moodComment == null)
                        return;
                    App.OpenPhotoViewer(moodComment.ProfilePic, true);
                });
            }
            catch (Exception ex)
            {

            }
        }

        private void TxtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The send icon switches to "unsend.png" while the box is empty.
            ImgSend.Source = string.IsNullOrEmpty(TxtMsg.Text) ? "unsend.png" : "send.png";
        }

        void SubmitComment()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (string.IsNullOrEmpty(TxtMsg.Text))
                {
                    await DisplayAlert("Warning!", "You have to write a comment first.", "OK");
                    return;
                }
                // A bad-word match clears the typed text as well as showing the warning.
                if (PervertsFighter.ContainsBadWord(TxtMsg.Text))
                {
                    await DisplayAlert("Warning!", "You're using some bad words which are not allowed here", "OK");
                    TxtMsg.Text = string.Empty;
                    return;
                }
                // UserId is the post writer and FeedbackUserId is the current user.
                // MentionedUserId holds the value from the last ReplyToComment call, or null if no
                // reply is pending.
                var dic = new Dictionary<string, object>()
                {
                    { "PostId",PostId }, { "Action","3" }, { "UserId", PostWriterId },
                    { "FeedbackUserId", App.CurrentUserId },
                    { "Content", TxtMsg.Text }, { "UserName",App.CurrentUserName },
                    { "MentionedUserId",_mentionedUserId }
                };
                // SubmitFeedback returns a status string. "Succeeded" and "Spamming" get their own
                // handling, and any other value shows a generic error.
                var rslt = await ViewModelOperations.PostsOperations.Instance.SubmitFeedback(dic);
                if (rslt == "Succeeded")
                {
                    TxtMsg.Text = string.Empty;
                    _mentionedUserId = null;
                    // Reloading shows the new comment, and points are updated after that.
                    LoadData();
                    await App.UpdatePoints(null);
                }
                else if (rslt == "Spamming")
                {
                    await DisplayAlert("Error", "You have posted a similar comment a short time ago.", "Ok");
                }
                else
                {
                    await DisplayAlert("Error", "An error occured, please try again later", "Ok");
                }
            });
        }

        /// <summary>
        /// Fills the comment box and stores the mention for the next SubmitComment. When no id is
        /// passed, an empty string is stored instead of null.
        /// </summary>
        public void ReplyToComment(string text,string mentionedUserId="")
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _mentionedUserId = mentionedUserId;
                TxtMsg.Text = text;
                TxtMsg.Focus();
            });
        }
        private void BtnDeleteAll_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The confirmation and result alerts go through Application.Current.MainPage
                // instead of this page.
                if (await Application.Current.MainPage.DisplayAlert("Sure?", "Are you sure you want to delete all comments?", "Yes", "No"))
                {
                    // PostId is passed as commentId with type=2. On a true result the list is
                    // emptied and hidden, then LoadComments fetches the comments again, which
                    // shows the section only if any comments remain.
                    var result = await LanberaApiClient.Instance.GetRequest<bool>("Posts/DeleteComments?commentId=" + PostId + "&type=2", false);
                    if (result)
                    {
                        LvComments.ItemsSource = null;
                        LytComments.IsVisible = false;
                        LoadComments();
                        await Application.Current.MainPage.DisplayAlert("Done!", "Comments deleted successfully", "OK");
                    }
                }
            });
        }
    }
}

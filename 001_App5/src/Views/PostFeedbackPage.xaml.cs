/*
 * Shows the likes, hugs or comments on one post, with three tab frames built in code and a query
 * string that sets the post id, the tab key and the post writer's id. OnAppearing rebuilds the
 * tabs and calls LoadPost, which clears both lists and then fills either the likes/hugs list or
 * the comments layout, depending on ActionType. Tapping a tab only changes ActionType, the tab
 * colours and the refresh flag. Comments go out as feedback with action "3" and may carry a user
 * id set by ReplyToComment. PagesInstances.CurrentPage refers to this page only while it is on
 * screen.
 */
using App5.Code;
using App5.CustomControls;
using App5.ViewModelOperations;
using SharedModel;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(PostId), "id")]
    [QueryProperty(nameof(ActionType), "type")]
    [QueryProperty(nameof(PostWriterId), "writerid")]
    public partial class PostFeedbackPage : ContentPage
    {
        /// <summary>
        /// The tab key is a string: "1" for likes, "2" for hugs, "3" for comments. It is compared
        /// with the tabs' ClassId values, and any value other than "1" or "2" loads comments.
        /// </summary>
        public string ActionType { get; set; }
        public string PostId { get; set; }
        public string PostWriterId { get; set; }
        /// <summary>
        /// Set by ReplyToComment and sent with the next comment; it is reset to null only after a
        /// successful submit.
        /// </summary>
        private string _mentionedUserId;

        public PostFeedbackPage()
        {
            InitializeComponent();
        }

        void LoadHeaderOptions()
        {
            CreateTopicLabel("Likes", "1");
            CreateTopicLabel("Hugs", "2");
            CreateTopicLabel("Comments", "3");
        }

        /// <summary>
        /// The frame and its label both carry the tab key as ClassId, so UpdateActiveHeaderOption
        /// can find them later. The starting colours come from comparing the key with ActionType
        /// when the tab is created.
        /// </summary>
        private void CreateTopicLabel(string name, string activeTabIndex)
        {
            var lbl = new Label()
            {
                Text = name,
                ClassId = activeTabIndex.ToString(),
                TextColor = activeTabIndex == ActionType ? Color.White : Color.Gray,
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "DMSans-Regular.ttf#DM Sans",
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            var frame = new Frame()
            {
                ClassId = activeTabIndex.ToString(),
                Content = lbl,
                BackgroundColor = (activeTabIndex == ActionType ? Color.Gray : Color.White),
                CornerRadius = 10,
                Padding = new Thickness(10, 5, 10, 5),
                Margin = 5,
                HeightRequest = 50,
            };
            var tap = new TapGestureRecognizer();
            // No data is loaded here; the list content changes only when LoadPost runs later, for
            // example from RVcontainer_Refreshing.
            tap.Tapped += (s ,e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ActionType = activeTabIndex;
                    UpdateActiveHeaderOption(activeTabIndex.ToString());
                    RVcontainer.IsRefreshing = true;
                });
            };
            frame.GestureRecognizers.Add(tap);
            LayoutUserTopics.Children.Add(frame);
        }

        /// <summary>
        /// The int index is turned into a string so it matches the tabs' ClassId. For example,
        /// ReloadContent("42", 3) sets ActionType to "3", highlights Comments and loads the
        /// comments of post 42. A null postWriterId keeps the current writer id, and any exception
        /// is swallowed.
        /// </summary>
        public void ReloadContent(string postId, int activeTabIndex, string postWriterId = null)
        {
            try
            {
                ActionType = activeTabIndex.ToString();
                PostId = postId;
                PostWriterId = postWriterId ?? PostWriterId;
                UpdateActiveHeaderOption(activeTabIndex.ToString());
                LoadPost();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The first pass styles the matching tab grey with white text and the second styles every
        /// other tab white with grey text. The casts hold because, in the code shown,
        /// CreateTopicLabel is the only code that adds children, and each child is a Frame holding
        /// a Label.
        /// </summary>
        void UpdateActiveHeaderOption(string index)
        {
            foreach (Frame frame in
                (from Frame frame in LayoutUserTopics.Children
                 where frame.ClassId == index
                 select frame))
            {
                frame.BackgroundColor = Color.Gray;

                var label = (Label)frame.Content;
                label.TextColor = Color.White;
            }

            foreach (Frame frame in
                (from Frame frame in LayoutUserTopics.Children
                 where frame.ClassId != index
                 select frame))
            {
                frame.BackgroundColor = Color.White;

                var label = (Label)frame.Content;
                label.TextColor = Color.Gray;
            }
        }

        /// <summary>
        /// Both lists are cleared and hidden first, so data from the previous tab does not stay on
        /// screen. The catch covers only the scheduling call; errors inside the main-thread
        /// delegate do not reach it.
        /// </summary>
        void LoadPost()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    LvComments.ItemsSource = null;
                    LvLikes.ItemsSource = null;
                    LytComments.IsVisible = false;
                    LvLikes.IsVisible = false;
                    if (ActionType == "1" || ActionType == "2")
                    {
                        LoadLikeAndHug();
                    }
                    else
                    {
                        LoadComments();
                    }
                });
            }
            catch (Exception)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Error", "An error occured, please try again later", "Ok");
                });
            }
        }

        void LoadLikeAndHug()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // ActionType ("1" or "2") is passed on, so the same call returns either the likes
                // or the hugs.
                var data = await PostsOperations.Instance.GetPostFeedback(PostId, App.CurrentUserId, ActionType);

                if (data != null && data.Any())
                {
                    foreach (var item in data)
                    {
                        // Each item must have IsFollowing set. Followed users get a grey UNFOLLOW
                        // button and the others a blue FOLLOW button.
                        if (item.IsFollowing.Value)
                        {
                            item.ButtonColor = "#cccccc";
                            item.ButtonText = "UNFOLLOW";
                        }
                        else
                        {
                            item.ButtonColor = "#61aad3";
                            item.ButtonText = "FOLLOW";
                        }
                    }
                }
                // The list is shown and the refresh indicator stopped even when data is null or
                // empty.
                LvLikes.IsVisible = true;
                LvLikes.ItemsSource = data;
                RVcontainer.IsRefreshing = false;
            });
        }

        void LoadComments()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                LytComments.IsVisible = true;
                var comments = await PostsOperations.Instance.GetSelectedPost(PostId);
                // With no comments, ItemsSource stays null from LoadPost, so the list stays empty.
                // With five comments, the title becomes "Comments (5)".
                if (comments == null || !comments.Any())
                {
                    Title = "Comments";
                }
                else
                {
                    Title = $"Comments ({comments.Count})";

                    // The admin check runs once, and its result is copied onto every comment for
                    // use by the item layout.
                    var isAdmin = AppHelper.IsAdmin();
                    foreach (var item in comments)
                    {
                        item.IsAdmin = isAdmin;
                    }

                    LvComments.ItemsSource = comments;
                }
                RVcontainer.IsRefreshing = false;
            });
        }

        protected override void OnAppearing()
        {
            try
            {
                PagesInstances.CurrentPage = this;

                // Clearing first stops the three tabs from being added again each time the page
                // appears.
                LayoutUserTopics.Children.Clear();
                LoadHeaderOptions();
                LoadPost();

                // The delete-all button is only ever made visible here, never hidden.
                if (AppHelper.IsAdmin())
                    BtnDeleteAll.IsVisible = true;
            }
            catch
            {
            }
        }

        protected override void OnDisappearing()
        {
            PagesInstances.CurrentPage = null;
        }

        private void ImgSendTap_Tapped(object sender, EventArgs e)
        {
            SubmitComment();
        }

        private void TxtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            ImgSend.Source = string.IsNullOrEmpty(TxtMsg.Text) ? "unsend.png" : "send.png";
        }

        void SubmitComment()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // An empty message only warns and returns. A message with a blocked word also
                // clears the text box.
                if (string.IsNullOrEmpty(TxtMsg.Text))
                {
                    await DisplayAlert("Warning!", "You have to write a comment first.", "OK");
                    return;
                }
                else if (PervertsFighter.ContainsBadWord(TxtMsg.Text))
                {
                    await DisplayAlert("Warning!", "You're using some bad words which are not allowed here", "OK");
                    TxtMsg.Text = string.Empty;
                    return;
                }

                // UserId is the post writer's id, and FeedbackUserId is the current user.
                // MentionedUserId is null unless ReplyToComment set it.
                var parameters = new System.Collections.Generic.Dictionary<string, object>
                {
                    { "PostId", PostId },
                    { "Action", "3" },
                    { "UserId", PostWriterId },
                    { "FeedbackUserId", App.CurrentUserId },
                    { "Content", TxtMsg.Text },
                    { "UserName", App.CurrentUserName },
                    { "MentionedUserId", _mentionedUserId }
                };

                var response = await PostsOperations.Instance.SubmitFeedback(parameters);
                // The service answers "Succeeded", "Spamming" or something else; any other answer
                // shows the generic error.
                if (response == "Succeeded")
                {
                    TxtMsg.Text = string.Empty;
                    _mentionedUserId = null;
                    // The comment list is reloaded before the points update is awaited.
                    LoadPost();
                    await App.UpdatePoints();
                }
                else if (response == "Spamming")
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
        /// mentionedUserId defaults to an empty string rather than null, so a reply made without it
        /// sends "" as MentionedUserId.
        /// </summary>
        public void ReplyToComment(string text, string mentionedUserId = "")
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _mentionedUserId = mentionedUserId;
                TxtMsg.Text = text;
                TxtMsg.Focus();
            });
        }

        private void RVcontainer_Refreshing(object sender, EventArgs e)
        {
            LoadPost();
        }

        private void BtnDeleteAll_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await Application.Current.MainPage.DisplayAlert("Sure?", "Are you sure you want to delete all comments?", "Yes", "No"))
                {
                    // The post id is sent as commentId with type=2. If the call returns false,
                    // nothing is reloaded and no message is shown.
                    bool doneOrNot = await LanberaApiClient.Instance.GetRequest<bool>("Posts/DeleteComments?commentId=" + PostId + "&type=2");
                    if (doneOrNot)
                    {
                        LoadPost();
                        await Application.Current.MainPage.DisplayAlert("Done!", "Comments deleted successfully", "OK");
                    }
                }
            });
        }
    }
}

/*
 * Builds one feed post as a Frame: a grid holding the author's photo, name and time, mood tag,
 * optional text, optional image or video thumbnail, and a bar with like and hug counts. The
 * constructor reads the post's FeedBackSent flag and computes the text font size before building
 * the layout, and GetMainLayout calls the Get* builders, which keep the image, label and container
 * references that later handlers update. Taps open a profile, a photo viewer or the video link. A
 * tap on like or hug runs SubmitFeedback, which sends the action through PostsOperations and, on
 * success, bumps the shown count and swaps the icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace App5.Views
{
    public class SinglePostControl : Frame
    {
        readonly int _fontSize;
        public SharedModel.RecentMood Post;
        public string ImgUrl;
        /// <summary>
        /// Kept so MsgImg_Success can adjust the container's height after the image loads.
        /// </summary>
        StackLayout _postImgContainer;
        /// <summary>
        /// Starts from the post's FeedBackSent value and blocks further feedback once true.
        /// </summary>
        bool _feedbackSent;
        private Image _imgLike;
        private Image _imgHug;
        private Label _lblLikes;
        private Label _lblHugs;


        public SinglePostControl(SharedModel.RecentMood item)
        {
            Post = item;
            _feedbackSent = item.FeedBackSent;
            _fontSize = GetFontSize();

            Margin = new Thickness(0);
            Padding = new Thickness(0,10,0,0);
            Content = GetMainLayout(item);
        }

        Grid GetMainLayout(SharedModel.RecentMood item)
        {
            // Rows, top to bottom: title, tag, text, image, feedback bar. Column 0 holds the
            // author's photo across the first two rows.
            var layout = new Grid { Margin = new Thickness(0)};
            layout.RowDefinitions.Add(new RowDefinition { Height = 25 });
            layout.RowDefinitions.Add(new RowDefinition { Height = 35 });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });
            // With a known screen width the second column gets the rest of the row, e.g. width 360
            // gives 360 - 60 = 300. Without one it sizes to its content.
            if (App.CurrentAndroidOptions.CurrentScreenWidth != null)
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = App.CurrentAndroidOptions.CurrentScreenWidth.Value - 60 });
            else
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto});

            //labels
            var titleLbl = GetTitleLabel();
            layout.Children.Add(titleLbl, 1, 0);
            var postTagLbl = GetTagLabel();
            layout.Children.Add(postTagLbl, 1, 1);

            //user image
            var userImg = GetUserImage(item.UserImg);
            // GetUserImage runs before GetPostImage, so ImgUrl ends up as the post image URL when
            // the post has media and as the author's photo URL otherwise.
            layout.Children.Add(userImg, 0, 0);
            Grid.SetRowSpan(userImg, 2);

            //image
            if (!string.IsNullOrEmpty(item.MediaUrl))
            {
                var postImg = GetPostImage(item.MediaUrl);
                layout.Children.Add(postImg, 0, 3);
                Grid.SetColumnSpan(postImg, 2);
            }

            //text
            if (!string.IsNullOrEmpty(item.Comment))
            {
                var postLabel = GetTextLabel();
                layout.Children.Add(postLabel, 0, 2);
                Grid.SetColumnSpan(postLabel, 2);
            }

            //feedback
            var feedbackLayout = GetFeedbackLayout();
            layout.Children.Add(feedbackLayout, 0, 4);
            Grid.SetColumnSpan(feedbackLayout, 2);


            return layout;
        }

        StackLayout GetPostImage(string imgSource)
        {
            // MediaType 1 is treated as a YouTube link. Group 1 of the pattern captures the video
            // id after "youtu.be/" or after "v=" or "v/", and the image shown becomes that video's
            // thumbnail. If no id is found, the original URL is loaded as an image.
            if (Post.MediaType == 1) //youtube video
            {
                var regex = new System.Text.RegularExpressions.Regex("youtu(?:\\.be|be\\.com)/(?:.*v(?:/|=)|(?:.*/)?)([a-zA-Z0-9-_]+)");
                var match = regex.Match(imgSource);
                var videoID = match.Success ? match.Groups[1].Value : string.Empty;
                if (!string.IsNullOrEmpty(videoID))
                    imgSource = "http://img.youtube.com/vi/" + videoID + "/maxresdefault.jpg";

            }

            // The tap handler reads ImgUrl when the tap happens, so it gets the thumbnail or image
            // URL set here.
            ImgUrl = imgSource;
            CachedImage postImg;
            _postImgContainer = new StackLayout {HorizontalOptions = LayoutOptions.StartAndExpand};
            if (App.CurrentAndroidOptions.CurrentScreenWidth != null)
                _postImgContainer.WidthRequest = App.CurrentAndroidOptions.CurrentScreenWidth.Value;
            if (App.CurrentAndroidOptions.CurrentScreenWidth != null)
            {
                postImg = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Source = ImageSource.FromUri(new Uri(imgSource)),
                    WidthRequest = App.CurrentAndroidOptions.CurrentScreenWidth.Value,
                    Margin = new Thickness(0),
                    LoadingPlaceholder = "http://www.media-host.example/img2/loading.gif"
                };
            }
            else
            {
                postImg = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Source = ImageSource.FromUri(new Uri(imgSource)),
                    Margin = new Thickness(0),
                    LoadingPlaceholder = "http://www.media-host.example/img2/loading.gif"
                };
            }

            postImg.Success += MsgImg_Success;
            var tapImage = new TapGestureRecognizer();
            tapImage.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
            {
                // For videos the tap opens the original MediaUrl rather than the thumbnail. Other
                // media open full-screen in a modal PhotoViewer.
                if (Post.MediaType == 1) //youtube video
                {
                    var uri = new Uri(Post.MediaUrl, UriKind.Absolute);
                    Device.OpenUri(uri);
                }
                else
                    Navigation.PushModalAsync(new PhotoViewer(ImgUrl));
            });
            };
            postImg.GestureRecognizers.Add(tapImage);
            postImg.HorizontalOptions = LayoutOptions.Center;
            _postImgContainer.Children.Add(postImg);
            return _postImgContainer;
        }

        void MsgImg_Success(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e)
        {
            // Caps the container's requested height at the loaded image's height, and only when
            // the request is larger. A smaller request is left as it is.
            if (_postImgContainer.HeightRequest > e.ImageInformation.CurrentHeight)
                _postImgContainer.HeightRequest = e.ImageInformation.CurrentHeight;
        }

        CachedImage GetUserImage(string imgSource)
        {
            // Overwritten by GetPostImage when the post has media. The tap handler below uses its
            // own imgSource and not this field.
            ImgUrl = imgSource;
            var userImg = new CachedImage
            {
                WidthRequest = 50,
                HeightRequest = 50,
                Margin = new Thickness(5, 5, 5, 5),
                Aspect = Aspect.Fill,
                Source = ImageSource.FromUri(new Uri(imgSource)),
                Transformations = new List<FFImageLoading.Work.ITransformation> {new CircleTransformation()}

            };

            var tapImage = new TapGestureRecognizer();
            tapImage.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Navigation.PushModalAsync(new PhotoViewer(imgSource));
                });
            };
            userImg.GestureRecognizers.Add(tapImage);
            return userImg;
        }

        View GetFeedbackLayout()
        {
            var mainStack = new StackLayout {  BackgroundColor = Color.FromHex("#f7f4f4"), HorizontalOptions = LayoutOptions.FillAndExpand }; 
            var stack = new StackLayout {HorizontalOptions = LayoutOptions.Center, Orientation = StackOrientation.Horizontal, HeightRequest = 35, Margin = new Thickness(10)};
            _imgLike = new Image
            {
                Source = Post.FeedbackValue == 1 ? "liked.png" : "like.png",
                WidthRequest = 30,
                HeightRequest = 25,
                Margin = new Thickness(0, 0, 30, 0),
                ClassId = "Like" + Post.Id
            };
            _imgHug = new Image
            {
                Source = Post.FeedbackValue == 2 ? "huged.png" : "hug.png",
                WidthRequest = 37,
                HeightRequest = 32,
                Margin = new Thickness(0, 0, 30, 0),
                ClassId = "Hug" + Post.Id
            };
            _lblLikes = new Label {Text = Post.Likes.ToString(), Margin = new Thickness(0, 0, 1, 0) };
            _lblHugs = new Label { Text = Post.Hugs.ToString(), Margin = new Thickness(0,0,1,0) };
            stack.Children.Add(_lblLikes);
            stack.Children.Add(_imgLike);
            stack.Children.Add(_lblHugs);
            stack.Children.Add(_imgHug);
            // Taps are wired only when no feedback has been sent yet and the post belongs to
            // someone else. Otherwise the icons only display counts.
            if (!_feedbackSent && Post.UserId != App.CurrentUserId)
            {
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += async (s, e) =>
                {
                    await SubmitFeedback(1);
                };
                _imgLike.GestureRecognizers.Add(tapGestureRecognizer);
                tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += async (s, e) =>
                {
                    await SubmitFeedback(2);
                };
                _imgHug.GestureRecognizers.Add(tapGestureRecognizer);
            }
            mainStack.Children.Add(stack);

            return mainStack;
        }
      
		Label GetTitleLabel()
		{
            var lbl = new Label {Text = Post.NameTime};
            lbl.Margin = new Thickness(0, 5, 0, 0);
            lbl.FontSize = 14;
            lbl.VerticalOptions = LayoutOptions.Center;
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The profile page reads the targeted user from these App statics, so they
                    // must be set before it is created.
                    App.CurrentTargetedUserId = Post.UserId.ToString();
                    App.CurrentTargetedUserName = Post.Name.Trim();
                    // Add Tab Profile
                    if (Navigation.ModalStack.Any())
                        Navigation.PushModalAsync(new Users.ProfileTabbedPage());
                    else
                        Navigation.PushAsync(new Users.ProfileTabbedPage());
                      
                });
            };
            lbl.GestureRecognizers.Add(tapGestureRecognizer);
            return lbl;
        }

        Label GetTagLabel()
        {
            // The mood becomes a hashtag with spaces replaced by underscores, lowercased, e.g.
            // "Very Happy" gives "#very_happy".
            var lbl = new Label{Text = "#" + Post.Mood.Replace(" ","_").ToLower(), TextColor = Color.FromHex("#065fd4"), FontSize = 14};
            lbl.VerticalOptions = LayoutOptions.Start;
            lbl.VerticalTextAlignment = TextAlignment.Start;
            return lbl;
        }

        Label GetTextLabel()
        {
            var lbl = new Label();
            lbl.HorizontalOptions = LayoutOptions.Start;
            lbl.TextColor = Color.Black;
            lbl.Text = Post.Comment;
            lbl.FontSize = _fontSize;
            lbl.Margin = new Thickness(5,5,5,5);
            return lbl;
        }

        int GetFontSize()
        {
            var text = Post.Comment;
            // Sizes depend on half the comment length and on the count from GetNumberOfEmojis.
            if (string.IsNullOrEmpty(text)) return 14;

            var emojisCount = text.GetNumberOfEmojis();
            // Integer division: a comment of length 2 gives 1, and length 1 gives 0, which falls
            // to the default of 14.
            var textLenght = text.Length / 2;
            if (emojisCount == 0)
            {
                // Plain text gets bigger when short: a half-length of 1 gives 20, 2–3 give 18, 4–6
                // give 16, and anything else gives 14.
                switch (textLenght)
                {
                    case 1:
                        return 20;
                    case 2:
                    case 3:
                        return 18;
                    case 4:
                    case 5:
                    case 6:
                        return 16;
                    default:
                        return 14;
                }
            }

            // The emoji sizes apply only when the emoji count equals the half-length. For example,
            // one emoji held in two chars gives 1 == 1 and size 40, and two or three such emojis
            // give 28.
            if(emojisCount != textLenght) return 14;
            if (emojisCount == 1) return 40;
            if (emojisCount < 4) return 28;

            return 14;
        }

        async Task SubmitFeedback(int action)
        {
            // The flag is held while the request runs and stays set only after the server replies
            // "Succeeded", so two quick taps submit once.
            if (_feedbackSent) return;
            Dictionary<string, object> values = new Dictionary<string,object>();
            // Each Guid constructor throws if its id can't be parsed. That happens before the flag
            // is set, so a failed parse leaves feedback open.
            var guidId = new Guid(Post.Id);
            values.Add("PostId", guidId);
            values.Add("Action", action.ToString());
			guidId = new Guid(Post.UserId);
			values.Add("UserId", guidId);
            guidId = new Guid(App.CurrentUserId);
            values.Add("FeedbackUserId", guidId);
			values.Add("Content", "");

            _feedbackSent = true;
            // Any reply other than exactly "Succeeded" clears the flag, so the user can tap again.
            var result = await PostsOperations.Instance.SubmitFeedback(values);
            if (result != "Succeeded")
                _feedbackSent = false;
            if (result == "Succeeded")
            {
                _feedbackSent = true;
                Device.BeginInvokeOnMainThread(() =>
                {
                    switch (action)
                    {
                        case 1:
                            _imgLike.Source = "liked.png";
                            // Only the label shows the new count: Post.Likes itself is unchanged,
                            // and the flag keeps this from running twice.
                            _lblLikes.Text = (Post.Likes + 1).ToString();
                            break;
                        case 2:
                            _lblHugs.Text = (Post.Hugs + 1).ToString();
                            _imgHug.Source = "huged.png";
                            break;

                    }
                });
            }
        }
    }
}

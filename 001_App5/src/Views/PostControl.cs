/*
 * Builds the card that shows one feed post: an avatar, a name/time line, a mood or interest tag,
 * optional text, an optional picture or video thumbnail, and a bar of like, comment and hug
 * counters. The constructor takes a RecentMood, picks a text size from the comment, then assembles
 * a Grid from the Get* helpers. Tapping parts of the card opens other pages. Like and hug taps
 * call SubmitFeedback, which uses the _feedbackSent flag so a post gets at most one successful
 * reaction and then updates the counters in place.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using SharedModel;

using Xamarin.Forms;

namespace App5.Views
{
    public class PostControl : Frame
    {
        /// <summary>
        /// Set once in the constructor by GetFontSize and read by GetTextLabel.
        /// </summary>
        private readonly int _fontSize;

        public RecentMood Post;
        /// <summary>
        /// Written by both GetUserImage and GetPostImage. The post image is built later, so when a
        /// post has media this holds the post picture or video thumbnail, and otherwise the avatar
        /// address.
        /// </summary>
        public string ImgUrl;
        private StackLayout _postImgContainer;
        /// <summary>
        /// Starts from the item's FeedBackSent. While it is true at layout time, no like or hug tap
        /// handlers are attached.
        /// </summary>
        private bool _feedbackSent;

        private Image _imgLike;
        private Image _imgComment;
        private Image _imgHug;

        private Label _lblLikes;
        private Label _lblComments;
        private Label _lblHugs;

        public PostControl(RecentMood item)
        {
            Post = item;
            _feedbackSent = item.FeedBackSent;
            // Must run before GetMainLayout, because GetTextLabel reads _fontSize while the layout
            // is built.
            _fontSize = GetFontSize();

            Margin = new Thickness(0, 0, 0, 0);
            Padding = new Thickness(0, 10, 0, 0);
            Content = GetMainLayout(item);
        }

        private Grid GetMainLayout(RecentMood item)
        {
            // The rows are title (25), tag (35), text, picture and feedback bar. Auto rows
            // collapse when their optional view is absent.
            var list = new Grid {Margin = new Thickness(0)};

            list.RowDefinitions.Add(new RowDefinition()
            {
                Height = new GridLength(25)
            });

            list.RowDefinitions.Add(new RowDefinition()
            {
                Height = new GridLength(35)
            });

            list.RowDefinitions.Add(new RowDefinition()
            {
                Height = GridLength.Auto
            });

            list.RowDefinitions.Add(new RowDefinition()
            {
                Height = GridLength.Auto
            });

            list.RowDefinitions.Add(new RowDefinition()
            {
                Height = GridLength.Auto
            });

            list.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(60)
            });

            // When the screen width is known, the second column fills whatever the 60-unit avatar
            // column leaves. For example, a width of 360 gives 300.
            if (App.CurrentAndroidOptions.CurrentScreenWidth != null)
                list.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new GridLength(Convert.ToDouble(App.CurrentAndroidOptions.CurrentScreenWidth) - 60)
                });
            else
            {
                list.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = GridLength.Auto
                });
            }

            var titleLabel = GetTitleLabel();
            list.Children.Add(titleLabel, 1, 0);

            var tagLabel = GetTagLabel();
            list.Children.Add(tagLabel, 1, 1);

            // The avatar covers rows 0 and 1 of column 0, beside the title and the tag.
            var image = GetUserImage(item.UserImg);
            list.Children.Add(image, 0, 0);
            Grid.SetRowSpan(image, 2);

            if (!string.IsNullOrEmpty(item.MediaUrl))
            {
                var postPic = GetPostImage(item.MediaUrl);
                // The picture sits in row 3 and the text in row 2, so the text appears above the
                // picture even though the picture is added first.
                list.Children.Add(postPic, 0, 3);

                Grid.SetColumnSpan(postPic, 2);
            }

            if (!string.IsNullOrEmpty(item.Comment))
            {
                var textLbl = GetTextLabel();
                list.Children.Add(textLbl, 0, 2);

                Grid.SetColumnSpan(textLbl, 2);
            }

            var feedbackLayout = GetFeedbackLayout();
            list.Children.Add(feedbackLayout, 0, 4);
            Grid.SetColumnSpan(feedbackLayout, 2);

            return list;
        }

        private CachedImage GetPostImage(string imgSource)
        {
            // For media type 1 the video id is taken from a youtu.be or youtube.com link and
            // swapped for that video's still-image address. If there is no match, the original
            // link is kept as the image source.
            if (Post.MediaType == 1)
            {
                var regEx = new Regex(@"youtu(?:\.be|be\.com)/(?:.*v(?:/|=)|(?:.*/)?)([a-zA-Z0-9-_]+)");
                var match = regEx.Match(imgSource);
                var code = match.Success ? match.Groups[1].Value : string.Empty;
                if(!string.IsNullOrEmpty(code))
                {
                    imgSource = "http://img.youtube.com/vi/" + code + "/maxresdefault.jpg";
                }               
            }

            // new Uri with UriKind.Absolute throws UriFormatException for a relative or malformed
            // address. The same holds for the avatar.
            ImgUrl = imgSource;

            var img = new CachedImage
            {
                Aspect = Aspect.AspectFit ,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,

                Source = new UriImageSource { Uri = new Uri(imgSource, UriKind.Absolute) },
                DownsampleWidth = (double)(App.CurrentAndroidOptions.CurrentScreenWidth ?? 0),
                DownsampleHeight = Convert.ToDouble(200),
                HeightRequest = 200,
                WidthRequest = (double)(App.CurrentAndroidOptions.CurrentScreenWidth ?? -1),
                Margin = new Thickness(0),
                LoadingPlaceholder = global::ViewModelOperations.ServerAddress.Resolve("http://www.media.example/img2/loading.gif"),
                Transformations = new List<FFImageLoading.Work.ITransformation>()
                {
                      new FFImageLoading.Transformations.CropTransformation(0.7,0,0)
                }
            };

            img.Success += MsgImg_Success;

            var tap = new TapGestureRecognizer();
            // A video post opens its original MediaUrl outside the app rather than the thumbnail.
            // Any other post opens ImgUrl in a modal PhotoViewer.
            tap.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(() => {
                    if (Post.MediaType == 1)
                        Device.OpenUri(new Uri(Post.MediaUrl, UriKind.Absolute));
                    else
                        Navigation.PushModalAsync(new PhotoViewer(ImgUrl));
                });
            };
            img.GestureRecognizers.Add(tap);
            img.HorizontalOptions = LayoutOptions.Center;

            return img;
        }

        /// <summary>
        /// Shrinks the picture container's requested height to the decoded image height. This only
        /// happens when the container exists and is taller, so it never grows the container.
        /// </summary>
        private void MsgImg_Success(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e)
        {
            if (_postImgContainer != null && _postImgContainer.HeightRequest > e.ImageInformation.CurrentHeight)
                _postImgContainer.HeightRequest = e.ImageInformation.CurrentHeight;
        }

        /// <summary>
        /// The avatar tap uses the captured imgSource rather than ImgUrl, because ImgUrl may be
        /// overwritten by the post image.
        /// </summary>
        private CachedImage GetUserImage(string imgSource)
        {
            ImgUrl = imgSource;

            var img = new CachedImage
            {
                WidthRequest = 50,
                HeightRequest = 50,
                Margin = new Thickness(5),
                Aspect = Aspect.Fill,
                Source = new UriImageSource { Uri = new Uri(imgSource, UriKind.Absolute) },
                Transformations = new List<FFImageLoading.Work.ITransformation>()
                {
                    new FFImageLoading.Transformations.CircleTransformation()
                }
            };

            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(() => {
                    Navigation.PushAsync(new PhotoViewer(imgSource));
                });
            };
            img.GestureRecognizers.Add(tap);
            return img;
        }

        /// <summary>
        /// Returns a tinted strip holding one centered row of counter/icon pairs in the order
        /// likes, comments, hugs. The fields it fills are later updated by SubmitFeedback.
        /// </summary>
        private View GetFeedbackLayout()
        {
            var stack = new StackLayout
            {
                BackgroundColor = Color.FromHex("#f7f4f4"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var feedbackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 20,
                Margin = new Thickness(10)
            };

            //Like Image
            _imgLike = new Image
            {
                Source = Post.FeedbackValue == 1 ? "liked.png" : "like.png",
                WidthRequest = 25,
                HeightRequest = 25,
                Margin = new Thickness(0, 0, 30, 0),
                ClassId = "Like" + Post.Id
            };

            //Comment Image
            _imgComment = new Image
            {
                Source = Post.NumOfComments > 0 ? "comments.png" : "comment.png",
                WidthRequest = 25,
                HeightRequest = 25,
                Margin = new Thickness(0, 0, 30, 0),
                ClassId = "Comment" + Post.Id
            };

            //Hug Image
            _imgHug = new Image
            {
                Source = Post.FeedbackValue == 2 ? "huged.png" : "hug.png",
                WidthRequest = 25,
                HeightRequest = 25,
                Margin = new Thickness(0, 0, 30, 0),
                ClassId = "Hug" + Post.Id
            };

            //Like Counter
            _lblLikes = new Label
            {
                Text = Post.Likes.ToString(),
                Margin = new Thickness(0, 0, 1, 0)
            };

            //Comment Counter
            _lblComments = new Label
            {
                Text = Post.NumOfComments.ToString(),
                Margin = new Thickness(0, 0, 1, 0)
            };

            //Hug Counter
            _lblHugs = new Label
            {
                Text = Post.Hugs.ToString(),
                Margin = new Thickness(0, 0, 1, 0)
            };

            //Build Up the layout
            feedbackLayout.Children.Add(_lblLikes);
            feedbackLayout.Children.Add(_imgLike);

            feedbackLayout.Children.Add(_lblComments);
            feedbackLayout.Children.Add(_imgComment);

            feedbackLayout.Children.Add(_lblHugs);
            feedbackLayout.Children.Add(_imgHug);

            // Taps are wired only when no feedback was recorded at construction. SubmitFeedback
            // checks the flag again, because the handlers stay attached after a reaction.
            if (!_feedbackSent)
            {
                var likeTap = new TapGestureRecognizer();
                likeTap.Tapped += async (s, e) => { await SubmitFeedback(1); };
                _imgLike.GestureRecognizers.Add(likeTap);

                var hugTap = new TapGestureRecognizer();
                hugTap.Tapped += async (s, e) => { await SubmitFeedback(2); };
                _imgHug.GestureRecognizers.Add(hugTap);
            }

            var commentTap = new TapGestureRecognizer();
            // Comments are always reachable, whether or not feedback was sent.
            commentTap.Tapped += async (s, e) => { await Navigation.PushAsync(new PostPage(Post.Id)); };
            _imgComment.GestureRecognizers.Add(commentTap);

            stack.Children.Add(feedbackLayout);

            return stack;
        }

        private Label GetTitleLabel()
        {
            //Header - Date
            var lbl = new Label
            {
                Text = Post.NameTime,
                Margin = new Thickness(0, 5, 0, 0),
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center
            };


            var userTap = new TapGestureRecognizer();
            userTap.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // One fixed name is replaced by another before being stored. The user id is
                    // stored unchanged, and then the profile page is pushed.
                    App.CurrentTargetedUserName = Post.Name == "StrangerMessenger" ? "ChatRightNow" : Post.Name;
                    App.CurrentTargetedUserId = Post.UserId;
                    Navigation.PushAsync(new Users.ProfileTabbedPage());
                });
            };
            lbl.GestureRecognizers.Add(userTap);

            return lbl;
        }

       

        private Label GetTagLabel()
        {
            // Spaces become underscores and the text is lowercased, so "Good Day" shows as
            // "#good_day". A null Mood throws here.
            var tagLabel = new Label()
            {
                Text = "#" + Post.Mood.Replace(" ", "_").ToLower(),
                TextColor = Color.FromHex("#065fd4"),
                FontSize = 14,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start
            };

            // The tag tap is attached on a later main-thread pass, and only if no modal page is on
            // the navigation stack at that moment.
            Device.BeginInvokeOnMainThread(() => {

                if (Navigation.ModalStack == null || Navigation.ModalStack.Count == 0)
                {
                    var tagTap = new TapGestureRecognizer();
                    tagTap.Tapped += (s, e) =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Mood tags list posts by MoodId and interest tags by InterestId. Both
                            // pass Mood as the title. Any other post type ignores the tap.
                            switch (Post.PostType)
                            {
                                case PostType.Mood:
                                    Navigation.PushAsync(new RecentPosts(Post.PostType, Post.MoodId, Post.Mood));
                                    break;
                                case PostType.Interest:
                                    Navigation.PushAsync(new RecentPosts(Post.PostType, Post.InterestId, Post.Mood));
                                    break;
                                default:
                                    break;
                            }
                        });
                    };
                    tagLabel.GestureRecognizers.Add(tagTap);
                }
            });

            return tagLabel;
        }

        private Label GetTextLabel()
        {
            var lbl = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black,
                Text = Post.Comment,
                FontSize = _fontSize,
                Margin = new Thickness(15, 5, 15, 5)
            };

            return lbl;
        }

        /// <summary>
        /// Short comments get larger text. A comment made up only of emoji gets the largest sizes.
        /// Anything else uses 14.
        /// </summary>
        private int GetFontSize()
        {
            var size = Post.Comment;
            if (string.IsNullOrEmpty(size))
                return 14;

            var length = size.Length;
            var byteSize = size.GetNumberOfEmojis();
            // Length is halved as a rough count of visible symbols. Integer division makes a
            // one-character comment 0, which falls to the default of 14.
            var assumedCharSize = length / 2;

            if (byteSize == 0)
            {
                // With no emoji, length 3 gives 3/2 = 1 and size 20. Length 6 gives 3 and size 18.
                // Length 12 gives 6 and size 16. Length 14 gives 7 and size 14.
                switch (assumedCharSize)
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
            // The emoji count must equal half the length. For example, a two-character string
            // counted as one emoji gives 1 == 1 and size 40. Two or three such emoji give 28, and
            // more give 14.
            if (byteSize == assumedCharSize)
            {
                switch (byteSize)
                {
                    case 1:
                        return 40;
                    case 2:
                    case 3:
                        return 28;
                    default:
                        return 14;
                }
            }
            return 14;
        }

        private async System.Threading.Tasks.Task SubmitFeedback(int action)
        {
            if (_feedbackSent)
                return;

            // new Guid throws FormatException when Post.Id, Post.UserId or App.CurrentUserId is
            // not a valid GUID string. That happens before the flag is set, so the post stays
            // open.
            var dict = new Dictionary<string, object>
            {
                {"PostId", new Guid(Post.Id)},
                {"Action", action.ToString()},
                {"UserId", new Guid(Post.UserId)},
                {"FeedbackUserId", new Guid(App.CurrentUserId)},
                {"Content", ""}
            };

            // Set before awaiting, so a second tap that arrives while the request is still running
            // returns early instead of sending another reaction.
            _feedbackSent = true;
            var response = await PostsOperations.Instance.SubmitFeedback(dict);

            // The flag is held while the request runs and stays set only after a "Succeeded"
            // reply, so any other reply leaves the post open for another like or hug.
            if (response != "Succeeded")
                _feedbackSent = false;
            if (response == "Succeeded")
            {
                _feedbackSent = true;
                // Counters show the count from when the card was built plus one. Post itself is
                // not changed, so the displayed number is always exactly one above the original.
                Device.BeginInvokeOnMainThread(() =>
                {
                    switch (action)
                    {
                        case 1:
                            _imgLike.Source = "liked.png";
                            _lblLikes.Text = (Post.Likes + 1).ToString();
                            break;
                        case 2:
                            _lblHugs.Text = (Post.Hugs + 1).ToString();
                            _imgHug.Source = "huged.png";
                            break;
                        // This branch changes the comment counter and icon instead of the like or
                        // hug ones.
                        case 3:
                            _lblComments.Text = (Post.NumOfComments + 1).ToString();
                            _imgComment.Source = "comments.png";
                            break;
                    }
                });
            }
        }
    }
}

/*
 * Displays one feed post bound as a RecentMoodVM and handles taps on it. When the binding context
 * changes, the like, hug and comment icons are reset to the images captured at construction, then
 * labels and icons are filled from the post. Each tap gesture passes a command string to
 * PostTapped, which opens popups or pages, or hands likes and hugs to SubmitFeedback.
 * SubmitFeedback marks the post as sent, updates the view model and labels on the main thread,
 * then sends the feedback. Static App and AppHelper fields carry the target user and a
 * photo-showing flag to the pages that get opened.
 */
namespace App5.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Web;
	using App5.ViewModelOperations;
	using FFImageLoading.Forms;
	using FFImageLoading.Transformations;
	using Rg.Plugins.Popup.Services;
	using SharedModel;
	using Views.Popups;
	using Xamarin.Essentials;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OnlyMoodCell : ContentView
	{
		bool _loaded;
		/// <summary>
		/// These hold the icon sources set in XAML, so a reused cell can be reset before it shows
		/// another post's feedback state.
		/// </summary>
		ImageSource _defaultLikeSource;
		ImageSource _defaultHugSource;
		ImageSource _defaultCommentSource;

		public OnlyMoodCell()
		{
			try
			{
				InitializeComponent();
				// The sources are captured right after InitializeComponent, before any binding can
				// replace them.
				_defaultLikeSource = this.ImgLike.Source;
				_defaultHugSource = this.ImgHug.Source;
				_defaultCommentSource = this.ImgComment.Source;
			}
			catch (Exception e)
			{
			}
		}

		private void PostTapped(object sender, EventArgs args)
		{
			try
			{
				// The gesture's parameter picks the action; if the args are not TappedEventArgs or
				// the parameter is null, this throws and the catch swallows it.
				var Command = ((args as TappedEventArgs).Parameter).ToString();
				var item = this.BindingContext as RecentMoodVM;
				if (item == null)
				{
					return;
				}
				switch (Command)
				{
					case "Settings":
						// The popup push and the flag assignment both run inside a background
						// task.
						Task.Run(
							async () =>
							{
								AppHelper.IsShowingPhoto = true;
								await PopupNavigation.Instance.PushAsync(new PostOptionsPopup(item));
							});
						break;
					case "DeletePost":
						Task.Run(
							() =>
							{
								// DisplayAlert is marshalled to the main thread, and the post is
								// deleted only when the user answers Yes.
								Device.BeginInvokeOnMainThread(
									async () =>
									{
										if (await Application.Current.MainPage.DisplayAlert(
											    "Sure?",
											    "Are you sure you want to delete " + item.Name + "'s post?",
											    "Yes",
											    "No"))
										{
											await PostsOperations.Instance.DeletePost(item.Id);
										}
										return;
									});
							});
						break;
					case "Like":
						Task.Run(
							async () =>
							{
								// Action 1 is a like and 2 is a hug, the same values the binding
								// handler checks in FeedbackValue.
								await this.SubmitFeedback(1, item);
							});
						break;
					case "Hug":
						Task.Run(
							async () =>
							{
								await this.SubmitFeedback(2, item);
							});
						break;
					case "ViewPhoto":
						// Media type "1" opens VideoLink externally when a link is set; every
						// other type shows MediaUrl in the in-app photo viewer.
						if (item.MediaType == "1")
						{
							if (string.IsNullOrEmpty(item.VideoLink))
							{
								break;
							}
							Device.OpenUri(new Uri(item.VideoLink, UriKind.Absolute));
						}
						else
						{
							Device.BeginInvokeOnMainThread(
								() =>
								{
									AppHelper.IsShowingPhoto = true;
									this.Navigation.PushModalAsync(new PhotoViewer(item.MediaUrl));
								});
						}
						break;
					case "ViewProfilePhoto":
						Device.BeginInvokeOnMainThread(
							() =>
							{
								AppHelper.IsShowingPhoto = true;
								this.Navigation.PushModalAsync(new PhotoViewer(item.UserImg));
							});
						break;
					case "ViewProfile":
						Device.BeginInvokeOnMainThread(
							() =>
							{
								// One specific account name is swapped for a different display
								// name before the profile page reads it.
								App.CurrentTargetedUserName =
									item.Name == "StrangerMessenger" ? "ChatRightNow" : item.Name;
								App.CurrentTargetedUserId = item.UserId;
								AppHelper.IsShowingPhoto = true;
								this.Navigation.PushAsync(new Users.ProfileTabbedPage());
							});
						break;
					case "SendMessage":
						// Unlike the other navigation cases, this pushes ChatPage directly on the
						// calling thread, after setting the target user fields.
						App.CurrentTargetedUserId = item.UserId;
						App.CurrentTargetedUserName = item.Name.Trim();
						App.CurrentTargetedUserImg = item.UserImg;
						this.Navigation.PushAsync(new ChatPage());
						break;
					case "Comment":
						if (item == null)
						{
							return;
						}
						Device.BeginInvokeOnMainThread(
							() =>
							{
								AppHelper.IsShowingPhoto = true;
								this.Navigation.PushModalAsync(new PostPage(item.Id));
							});
						break;
					case "ViewTag":
						Device.BeginInvokeOnMainThread(
							() =>
							{
								// Sets the shared recent-posts page's topic and type, then reloads
								// it; post types other than Mood and Interest do nothing.
								switch (item.PostType)
								{
									case PostType.Mood:
										PagesInstances.CurrentRecentPosts._currentTopicId = item.MoodId;
										PagesInstances.CurrentRecentPosts._currentPostType = PostType.Mood;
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
			catch (Exception e)
			{
			}
		}

		private void ViewCell_BindingContextChanged(object sender, EventArgs e)
		{
			try
			{
				var item = this.BindingContext as RecentMoodVM;
				if (item == null)
				{
					return;
				}

				// For example, NameTime "Ann - 5m" with Name "Ann" becomes " - 5m", which splits
				// on '-' into " 5m". With no dash, the index throws and the catch logs it.
				this.LblTime.Text = item.NameTime.Replace(item.Name.Trim(), "").Split('-')[1];
				this.LblMood.Text = item.Mood;

				// The reset is needed because a reused cell could otherwise keep the liked or
				// hugged icon of a previous post.
				this.ImgLike.Source = _defaultLikeSource;
				this.ImgHug.Source = _defaultHugSource;
				this.ImgComment.Source = _defaultCommentSource;

				if (item.FeedbackValue == 1)
				{
					this.ImgLike.Source = "liked.png";
				}
				else if (item.FeedbackValue == 2)
				{
					this.ImgHug.Source = "huged.png";
				}

				if (item.NumOfComments > 0)
				{
					this.ImgComment.Source = "comments.png";
				}

				this.LblLikes.Text = item.Likes.ToString();
				// Likes and hugs use the singular for both zero and one, while comments use it
				// only for exactly one.
				this.LblLikesStr.Text = item.Likes <= 1 ? "like" : "likes";

				this.LblComments.Text = item.NumOfComments.ToString();
				this.LblCommentsStr.Text = item.NumOfComments == 1 ? "comment" : "comments";

				this.LblHugs.Text = item.Hugs.ToString();
				this.LblHugsStr.Text = item.Hugs <= 1 ? "hug" : "hugs";

				switch (item.PostType)
				{
					case PostType.Mood:
						// The icon name comes from the mood text; for example, "Very Happy" gives
						// "smiley_veryhappy.png".
						this.ImgTagIcon.Source =
							"smiley_" + item.Mood.ToLower().Replace(" ", "").Replace("#", "").Trim() + ".png";
						break;
					case PostType.LinkMedia:
						this.ImgTagIcon.Source = "smiley_media.png";
						break;
					default:
						this.ImgTagIcon.Source = "smiley_post.png";
						break;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		public string GetThumbImage(string url)
		{
			try
			{
				// Uses the "v" query value if there is one, otherwise the last path segment; both
				// "watch?v=abc" and ".../abc" yield "abc". An invalid URL or an empty id returns
				// an empty string.
				Uri uri = new Uri(url);
				System.Collections.Specialized.NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
				string id = String.Empty;
				if (query.AllKeys.Contains("v"))
					id = query["v"];
				else
					id = uri.Segments.Last();
				if (String.IsNullOrEmpty(id)) return "";
				return "http://img.youtube.com/vi/" + id + "/maxresdefault.jpg";
			}
			catch (Exception ex)
			{
				return "";
			}
		}

		private void MsgImg_Success(object sender, CachedImageEvents.SuccessEventArgs e)
		{
		}

		private void CachedImage_Error(object sender, CachedImageEvents.ErrorEventArgs e)
		{
		}

		async Task SubmitFeedback(int action, RecentMoodVM Post)
		{
			// A single flag covers both actions, so after one like or hug the post accepts no
			// further feedback of either kind.
			if (Post.FeedBackSent)
			{
				return;
			}
			// The Guid constructors throw on strings that are not GUIDs, which happens before
			// FeedBackSent is set.
			var jsonObject = new Dictionary<string, object>
			{
				{"PostId", new Guid(Post.Id)},
				{"Action", action.ToString()},
				{"UserId", new Guid(Post.UserId)},
				{"FeedbackUserId", new Guid(App.CurrentUserId)},
				{"Content", ""}
			};
			// The flag is set before any await, so a later tap on the same post returns early.
			Post.FeedBackSent = true;
			App.ShowPoints();

			// The counts and icons update locally before the server call is made.
			Device.BeginInvokeOnMainThread(() =>
			{
				switch (action)
				{
					case 1:
						Post.FeedbackValue = 1;
						this.ImgLike.Source = "liked.png";
						Post.Likes++;
						this.LblLikes.Text = Post.Likes.ToString();
						this.LblLikesStr.Text = "likes";
						break;
					case 2:
						Post.FeedbackValue = 2;
						this.ImgHug.Source = "huged.png";
						Post.Hugs++;
						this.LblHugs.Text = Post.Hugs.ToString();
						this.LblHugsStr.Text = "hugs";
						break;
					case 3:
						this.ImgComment.Source = "comments.png";
						Post.NumOfComments++;
						this.LblComments.Text = Post.NumOfComments.ToString();
						this.LblCommentsStr.Text = "comments";
						break;
				}
			});


			// The view model has already been changed, whatever the outcome of this call.
			await PostsOperations.Instance.SubmitFeedback(jsonObject);
		}
	}
}

/*
 * Renders one post as a tappable cell that sends like or hug feedback and opens the likes list,
 * hugs list or the post's media. Each tap handler reads the bound PostFinalEntity, shows an alert
 * if the binding context is not one, and otherwise passes the post on. Like and hug taps run
 * SubmitFeedback on a background task. It marks the post as sent, updates counts and images before
 * the request, and refreshes points when the server answers "Succeeded". Every UI change is sent
 * to the main thread because feedback runs off it.
 */
using App5.ViewModelOperations;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace App5.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PostSquareCell : ContentView
	{
		public PostSquareCell()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception ex)
			{

			}
		}

		private void SendHug_Tapped(object sender, EventArgs e)
		{
			var Post = this.BindingContext as PostFinalEntity;
			if (Post == null)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
				});
				return;
			}
			// Task.Run keeps the network call off the UI thread; code 2 selects the hug branch in
			// SubmitFeedback, as 1 selects the like branch.
			Task.Run(async () =>
			{
				await SubmitFeedback(2, Post);
			});
		}

		private void SendLike_Tapped(object sender, EventArgs e)
		{
			var Post = this.BindingContext as PostFinalEntity;
			if (Post == null)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
				});
				return;
			}
			Task.Run(async () =>
			{
				await SubmitFeedback(1, Post);
			});
		}
		private async Task SubmitFeedback(int action, PostFinalEntity Post)
		{

			// One feedback per post: once the flag is set, further taps return here until a failed
			// request clears it.
			if (Post.FeedBackSent.Value)
			{
				return;
			}
			var values = new Dictionary<string, object>
			{
				{ "PostId", Post.PostID },
				{ "Action", action.ToString() },
				{ "UserId",new Guid(Post.UserId) },
				{ "FeedbackUserId",new Guid(App.CurrentUserId) },
				{ "Content","" },
				{ "UserName",App.CurrentUserName }
			};
			// The prior values are kept so the rollback on failure can restore exactly what was
			// shown.
			var oldFeedbackValue = Post.FeedbackValue;
			var oldLikeImg = Post.LikeImg;
			var oldHugImg = Post.HugImg;
			// The flag is set before the awaited request, so a second tap during the wait returns
			// early instead of sending twice.
			Post.FeedBackSent = true;
			App.ShowPoints();
			// For a like on a post with 4 likes, the label shows 5 at once; if the request then
			// returns null, it drops back to 4.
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

					case 2:
						Post.FeedbackValue = 2;
						Post.HugImg = "huged.png";
						Post.Hugs++;
						LblHugs.Text = Post.Hugs.ToString();
						break;
				}
			});


			var post_feedback_results = await PostsOperations.Instance.SubmitFeedback(values);
			// A failed request answers null: the optimistic change is undone and the user is told.
			if (post_feedback_results == null)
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
						case 2:
							Post.FeedbackValue = oldFeedbackValue;
							Post.HugImg = oldHugImg;
							Post.Hugs--;
							LblHugs.Text = Post.Hugs.ToString();
							break;
					}
					Post.FeedBackSent = false;
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
				});
				return;
			}
			// Any other non-null answer keeps the new count but skips the points refresh.
			if (post_feedback_results == "Succeeded")
				await App.UpdatePoints();

		}

		private void ViewLikes_Tapped(object sender, EventArgs e)
		{
			var Post = this.BindingContext as PostFinalEntity;
			if (Post == null)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
				});
				return;
			}
			// The number passed matches the feedback codes: 1 opens the likes view, 2 opens the
			// hugs view.
			Device.BeginInvokeOnMainThread(async () =>
			{
				await App.OpenPostPage(Post.PostID, 1, Post.UserId);
			});
		}

		private void ViewHugs_Tapped(object sender, EventArgs e)
		{
			var Post = this.BindingContext as PostFinalEntity;
			if (Post == null)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
				});
				return;
			}
			Device.BeginInvokeOnMainThread(async () =>
			{
				await App.OpenPostPage(Post.PostID, 2, Post.UserId);
			});
		}

		private void ViewPostPhoto_Tapped(object sender, EventArgs e)
		{
			var Post = this.BindingContext as PostFinalEntity;
			if (Post == null)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
				});
				return;
			}
			Device.BeginInvokeOnMainThread(async () =>
			{
				// Media type 1 opens the URL outside the app and needs an absolute URL; any other
				// type goes to the in-app photo viewer.
				if (Post.MediaType == 1)
				{
					await Launcher.OpenAsync(new Uri(Post.MediaUrl, UriKind.Absolute));

				}
				else 
				App.OpenPhotoViewer(Post.MediaUrl);
			});

		}
	}
}

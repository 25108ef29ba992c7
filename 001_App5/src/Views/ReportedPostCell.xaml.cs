/*
 * Renders one reported post in a moderation list and turns taps into actions on the
 * `sp_GetReportPosts_Result` held in `BindingContext`. Profile, photo, likes and hugs taps open
 * app pages through static `App` helpers. The two buttons unblock or delete the post on the server
 * and report the outcome in an alert. `SubmitFeedback` takes a `PostFinalEntity` and updates its
 * counters and labels before sending the feedback.
 */
using App5.Models;
using App5.ViewModelOperations;
using App5.ViewModels;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Font = Xamarin.Forms.Font;
using Color = Xamarin.Forms.Color;
using ImageSource = Xamarin.Forms.ImageSource;
using SharedModel;

namespace App5.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReportedPostCell : ContentView
	{
		private bool _loaded;

		public ReportedPostCell()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The fallback only applies to images whose `ClassId` contains "maxresdefault", and it
		/// swaps in a bundled image on the main thread. Any other load failure, or any exception
		/// here (for example a sender that is not a `CachedImage`), is ignored.
		/// </summary>
		private void CachedImage_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
		{
			try
			{
				FFImageLoading.Forms.CachedImage image = (FFImageLoading.Forms.CachedImage)sender;
				if (image.ClassId.Contains("maxresdefault"))
				{
					Device.BeginInvokeOnMainThread(() => { 
						
						image.Source = "YoutubeDefault.jpg";

					});

				}

			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs at most once per post, because `FeedBackSent` is set before the network call. The
		/// UI is updated optimistically: action 1 counts a like, 2 a hug, 3 a comment, and any
		/// other value changes no counter but is still sent.
		/// </summary>
		private async Task SubmitFeedback(int action,PostFinalEntity Post )
        {
			if (Post.FeedBackSent.Value)
				return;
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["PostId"] = Post.PostID;
			data["Action"] = action.ToString();
			// `new Guid(string)` throws `FormatException` if `Post.UserId` or `App.CurrentUserId`
			// is not a valid GUID string, and this happens before anything is marked as sent.
			data["UserId"] = new Guid(Post.UserId);
			data["FeedbackUserId"] = new Guid(App.CurrentUserId);
			data["Content"] = "";
			data["UserName"] = App.CurrentUserName;

			// Setting the flag before the awaited call means a second tap during the request
			// returns at the first check.
			Post.FeedBackSent = true;
			App.ShowPoints();
			Device.BeginInvokeOnMainThread(() =>
			{
				switch (action)
				{
					case 1:

						Post.FeedbackValue = 1; // like
						Post.LikeImg = "liked.png";
						Post.Likes++;
						LblLikes.Text = Post.Likes.ToString();
						break;
					case 2:
						Post.FeedbackValue = 2; // hug
						Post.HugImg = "huged.png";
						Post.Hugs++;
						LblHugs.Text = Post.Hugs.ToString();

						break;
					case 3:
						Post.CommentImg = "comments.png";
						Post.NumOfComments++;
						LblComments.Text = Post.NumOfComments.ToString();
						break;
					default:
						break;
				}

			});
			
			// Points are refreshed only when the server answers exactly "Succeeded". The local
			// counters and the sent flag stay as already set, whatever the result.
			string result = await PostsOperations.Instance.SubmitFeedback(data);
			if(result == "Succeeded")
            {
				await App.UpdatePoints();
            }


			
		}


		private void ViewComments_Tapped(object sender, EventArgs e)
		{
		}

		private void SendHug_Tapped(object sender, EventArgs e)
		{
		}

		private void SendLike_Tapped(object sender, EventArgs e)
		{
		}

		private void YoutubeIcon_Tapped(object sender, EventArgs e)
		{
		}

		private void ViewMood_Tapped(object sender, EventArgs e)
		{
		}

		private void ViewSettings_Tapped(object sender, EventArgs e)
		{
		}

		private void ViewProfile_Tapped(object sender, EventArgs e)
		{
			Device.BeginInvokeOnMainThread(async() =>
			{
				// Every handler that uses the binding context treats a context that is not
				// `sp_GetReportPosts_Result` (including null) as an error and shows an alert
				// instead.
				sp_GetReportPosts_Result item = BindingContext as sp_GetReportPosts_Result;

				if (item == null)
				{
					await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
				}
				else
				{
					await App.OpenUserProfile(item.Name, item.UserId);
				}

			});
		}

		private void  ViewUserPhoto_Tapped(object sender, EventArgs e)
		{
			var item = BindingContext as sp_GetReportPosts_Result;

			if (item == null)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
				});
			}
			else
			{
				App.OpenPhotoViewer(item.UserImg);
			}
		}
		/// <summary>
		/// Opens the post page with mode 1, while `ViewHugs_Tapped` passes 2 for the same post and
		/// author.
		/// </summary>
		private void ViewLikes_Tapped(object sender, EventArgs e)
		{
			var item = BindingContext as sp_GetReportPosts_Result;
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
				await App.OpenPostPage(item.PostID, 1, item.UserId);
			});
		}
		private void ViewHugs_Tapped(object sender, EventArgs e)
		{
			var item = BindingContext as sp_GetReportPosts_Result;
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
				await App.OpenPostPage(item.PostID, 2, item.UserId);
			});
		}
		private void LblMoodTap_Tapped(object sender, EventArgs e)
		{
		}

		private void ViewPostPhoto_Tapped(object sender, EventArgs e)
		{
		}

        private void Button_Clicked(object sender, EventArgs e)
        {
			var item = BindingContext as sp_GetReportPosts_Result;
			if (item == null)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
				});
			}
			else
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					// Unblocking is a GET request with the post id in the query string. Only the
					// exact response "1" counts as success; any other value, including null, shows
					// the error alert.
					string unblockPost = await LanberaApiClient.Instance.GetRequest<string>("Posts/UnblockPost?postId="+item.PostID.ToString());
					if(unblockPost == "1")
                    {
						await Application.Current.MainPage.DisplayAlert("Done!", "Post is visible again.", "OK");
						
                    }
                    else
                    {
						await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
					}
				});
				
			}

		}

        private void BtnDeletePost_Clicked(object sender, EventArgs e)
        {
			Device.BeginInvokeOnMainThread(async () =>
			{
				sp_GetReportPosts_Result item = BindingContext as sp_GetReportPosts_Result;

				if (item == null)
				{
					await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");
				}
				else
				{
					// The post id is sent as a string, and the result is a bool that chooses
					// between the two alerts. This cell is neither removed nor rebound here.
					bool removeResult = await PostsOperations.Instance.DeletePost(item.PostID.ToString());

					if (removeResult)
					{
						await Application.Current.MainPage.DisplayAlert("Done!", "Post has been deleted.", "OK");
					}
					else
					{
						await Application.Current.MainPage.DisplayAlert("Error!", "An error occured, please try again later", "OK");

					}
				}

			});
		}
    }
}

/*
 * A view for one activity entry; when clicked, it routes by the bound record's type to a post
 * page, a chat or a user profile, on the main thread, swallowing any exception.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SharedModel;

namespace App5.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationItem : ContentView
	{
		public NotificationItem()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception)
			{
			}
		}

		private void OnNotificationClicked(object sender, EventArgs e)
		{
			try
			{
				// Any binding context other than this record type does nothing.
				var item = BindingContext as sp_GetLastActivities_Result;
				if (item != null)
				{
					Device.BeginInvokeOnMainThread(async () =>
					{
						switch (item.NotType)
						{
							// Types 1, 5 and 6 share the post page by RelatedItemId; unlisted
							// types do nothing.
							case 1:
							case 5:
							case 6:
								await Shell.Current.GoToAsync($"PostPage?id={item.RelatedItemId}&type={1}");
								break;
							case 2:
								await App.OpenChatPage(item.UserId, item.UserName, true);
								break;
							case 3:
								await App.OpenUserProfile(item.UserName, item.RelatedItemId.ToString());
								break;
						}
					});
				}
			}
			catch (Exception)
			{
			}
		}

	}
}

/*
 * Shows one activity entry from its binding context and, when its notification is clicked, opens
 * the post page, the user's profile or a chat, depending on the entry's notification type.
 * Exceptions during setup or click handling are swallowed.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceUserItem : ContentView
    {
        public DeviceUserItem()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception) { }
        }


        void OnNotificationClicked(object sender, EventArgs e)
        {
            try
            {
                // Clicks do nothing unless the binding context is an activity result.
                if (this.BindingContext is SharedModel.sp_GetLastActivities_Result item)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // A null or unlisted notification type matches no case, so nothing opens.
                        switch ((NotificationType?)item.NotType)
                        {
                            case NotificationType.POST:
                            case NotificationType.Comment:
                            case NotificationType.ReplayComment:
                                // Posts, comments and replies all open the post page with type 1.
                                await Shell.Current.GoToAsync($"PostPage?id={item.RelatedItemId}&type={1}");
                                break;
                            case NotificationType.FOLLOW:
                                await App.OpenUserProfile(item.UserName, item.RelatedItemId.ToString());
                                break;
                            case NotificationType.Message:
                                await App.OpenChatPage(item.UserId, item.UserName, true);
                                break;
                        }
                    });

                }

            }
            catch (Exception) { }
        }
    }
}

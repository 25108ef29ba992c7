/*
 * Shows one local notification in a Xamarin.Forms view whose BindingContext is expected to be a
 * UserLocalNotification. Tapping the item reads that context and, on the main thread, navigates
 * according to the notification's action type. Tapping the related image opens the photo viewer
 * for the post's photo.
 */
using App5.Others;
using App5.ViewModels;
using Microsoft.AppCenter.Crashes;
using SharedModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackNotificationItem : ContentView
    {
        public FeedbackNotificationItem()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        void OnNotificationClicked(object sender, EventArgs e)
        {
            try
            {
                // A missing or differently typed BindingContext yields null here, so the tap then
                // does nothing.
                var notification = BindingContext as UserLocalNotification;

                if (notification != null)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // ActionType is stored as an int, so each case casts the enum member for
                        // comparison.
                        switch (notification.ActionType)
                        {
                            // All four like and reply actions open the related post, always as a
                            // Feeling post.
                            case (int)UserLocalNotificationAction.LikeOrComment:
                            case (int)UserLocalNotificationAction.LikeComment:
                            case (int)UserLocalNotificationAction.LikeReply:
                            case (int)UserLocalNotificationAction.AddReply:
                                {
                                    await Shell.Current.GoToAsync($"PostPageData?id={notification.RelatedPostId}&type={(int)PostType.Feeling}");


                                    break;
                                }
                            // A follow opens the profile of the user who took the action.
                            case (int)UserLocalNotificationAction.Follow:
                                {
                                    await App.OpenUserProfile(notification.ActionTakerName, notification.ActionTakerId.ToString());
                                    break;
                                }
                            // Any other action type leaves the tap without effect.
                            default:
                                break;
                        }
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        private void ImgRelated_Tapped(object sender, EventArgs e)
        {
            // Like the notification tap, this reads the item's BindingContext and returns when no
            // notification is bound.
            var notification = BindingContext as UserLocalNotification;

            if (notification == null)
                return;

            App.OpenPhotoViewer(notification.RelatedPostPhoto, true);
        }
    }
}

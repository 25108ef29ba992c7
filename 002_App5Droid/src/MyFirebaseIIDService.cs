/*
 * Firebase messaging service that stores refreshed device tokens and routes incoming notifications
 * to the shared app through MessagingCenter. Routing tries, in order, a match with the current
 * chat partner, the Feedback or Follow tags, a "New Message" title, then any non-empty body. The
 * first match sends and returns, and unmatched messages are dropped.
 */
using System;
using Android.App;
using Android.Util;
using Xamarin.Forms;
using System.Net.Http;
using Firebase.Iid;
using Firebase.Messaging;
using App5.Code;
using App5.Droid;

[assembly: Dependency(typeof(PhotoGalleryAndroid))]
[assembly: Dependency(typeof(PhotoGalleryAndroid))]
namespace App5.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]

    public class MyFirebaseIIDService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnNewToken(string refreshedToken)
        {
            AppTokenManager.RestorePhoneToken(refreshedToken);
        }


        public override void OnMessageReceived(RemoteMessage message)
        {
            try
            {


                // A message without a notification payload or without a tag throws below. The
                // empty catch swallows the exception, so the message is ignored.
                var notification = message.GetNotification();


                var Title = notification.Title;
                var Body = notification.Body;
                var icon = notification.Icon;
                var Tag = notification.Tag;
                // Case-insensitive match with App.CurrentChatWith. Only "5" with the tag is sent,
                // without notification args.
                if (Tag.Equals(App.CurrentChatWith, StringComparison.InvariantCultureIgnoreCase))
                {
                    MessagingCenter.Send(((App)Xamarin.Forms.Application.Current), "5", Tag);
                    return;
                }




                NotificationEventArgs notificationEventArgs = new NotificationEventArgs
                {
                    Message = Body,
                    Title = Title,
                    Icon = icon,
                    Tag = notification.Tag
                };



                // Unlike the first test, these tag checks are case-sensitive, and they take
                // precedence over the title: tag "Follow" with title "New Message" goes to
                // "PikoMiko".
                if (Tag == "Feedback" || Tag == "Follow")
                {
                    MessagingCenter.Send(notificationEventArgs, "PikoMiko");
                    return;
                }

                else if (Title == "New Message")
                {
                    MessagingCenter.Send(notificationEventArgs, "Salkipito");
                    return;
                }



                else if (!string.IsNullOrEmpty(Body))
                {
                    MessagingCenter.Send(notificationEventArgs, "HomeNot");
                    return;
                }




            }
            catch
            {
            }
        }



        public static void UpdateToken()
        {
            // Fetches the token synchronously and stores it through App.StoreFireBaseTokenInPhone
            // with the flag set to true.
            App.StoreFireBaseTokenInPhone(FirebaseInstanceId.Instance.GetToken("YOUR_FIREBASE_SENDER_ID", "GCM"), true);



        }


    }
}

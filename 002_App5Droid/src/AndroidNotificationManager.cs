/*
 * Shows local notifications for the shared INotificationManager and passes received ones to the
 * Forms layer through NotificationReceived. ScheduleNotification creates the channel and the
 * NotificationManager if needed, clears every notification already shown, then posts one
 * notification. Tapping it reopens MainActivity with the title, message, icon and tag as intent
 * extras. The large icon is downloaded from the notification's icon URL when possible, with the
 * bundled app icon as fallback. All Android calls go through MainActivity.Instance's application
 * context, so MainActivity must exist before any method here runs.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using AndroidX.Core.App;
using App5.Code;
using System.Net;
using Xamarin.Forms;

[assembly: Dependency(typeof(App5.Droid.AndroidNotificationManager))]
namespace App5.Droid
{
    public class AndroidNotificationManager : INotificationManager
    {
        /// <summary>
        /// Used both when creating the channel and when building each notification; on Android 8.0
        /// and later a notification is shown only on a channel that exists.
        /// </summary>
        const string channelId = "default";
        const string channelName = "Default";
        const string channelDescription = "The default channel for notifications.";
        const int pendingIntentId = 0;
        /// <summary>
        /// Intent extra keys written by ScheduleNotification; code that reads the reopened intent
        /// must use these same names.
        /// </summary>
        public const string TitleKey = "title";
        public const string MessageKey = "message";
        public const string IconKey = "icon";
        public const string TagKey = "tag";

        bool channelInitialized = false;
        NotificationManager manager;

        public event EventHandler NotificationReceived;

        public void Initialize()
        {
            CreateNotificationChannel();
        }
        /// <summary>
        /// Starts at -1 so the first notification gets id 0. The id doubles as the PendingIntent
        /// request code, so each notification gets its own PendingIntent rather than overwriting an
        /// earlier one's extras through UpdateCurrent.
        /// </summary>
        int messageId = -1;
        public int ScheduleNotification(NotificationEventArgs notification)
        {
            if (!channelInitialized)
            {
                CreateNotificationChannel();
            }
            // Cancels the app's earlier notifications, so this path leaves at most one of them
            // visible.
            ClearAll();
            messageId++;
            using (var intent = new Intent(MainActivity.Instance.ApplicationContext, typeof(MainActivity)))
            {
                intent.PutExtra(TitleKey, notification.Title);
                intent.PutExtra(MessageKey, notification.Message);
                intent.PutExtra(IconKey, notification.Icon);
                intent.PutExtra(TagKey, notification.Tag);
                // OneShot lets the intent fire once, and UpdateCurrent replaces extras on a
                // matching pending intent. Immutable satisfies the Android 12 rule that every
                // PendingIntent declare its mutability.
                var pendingIntent = PendingIntent.GetActivity(MainActivity.Instance.ApplicationContext, messageId, intent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
                using (var largeIcon = LoadLargeIcon(notification.Icon))
                using (var builder = new NotificationCompat.Builder(MainActivity.Instance.ApplicationContext, channelId)
                    .SetContentIntent(pendingIntent)
                    .SetContentTitle(notification.Title)
                    .SetContentText(notification.Message)
                    .SetLargeIcon(largeIcon)
                    .SetSmallIcon(Resource.Drawable.smallIcon)
                    .SetDefaults((int)NotificationDefaults.Sound | (int)NotificationDefaults.Vibrate))
                using (var notificationForAndroid = builder.Build())
                {
                    // The returned messageId is the id NotificationManager knows this notification
                    // by, so it can later update or cancel it.
                    manager.Notify(messageId, notificationForAndroid);
                }
            }

            return messageId;
        }
        /// <summary>
        /// A null or empty url skips the download, and any download exception falls through to the
        /// bundled icon. If the bytes are not an image, DecodeStream returns null without throwing,
        /// and the notification then has no large icon.
        /// </summary>
        private Bitmap LoadLargeIcon(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    return BitmapFactory.DecodeStream(GetStreamFromUrl(url));
                }
                catch (Exception)
                {
                }
            }
            return BitmapFactory.DecodeResource(MainActivity.Instance.ApplicationContext.Resources, Resource.Drawable.icon);
        }
        private System.IO.Stream GetStreamFromUrl(string url)
        {
            // The whole file is downloaded synchronously on the calling thread and wrapped in a
            // MemoryStream for decoding.
            using (var webClient = new System.Net.WebClient())
            {
                return new System.IO.MemoryStream(webClient.DownloadData(url));
            }
        }
        public void ReceiveNotification(NotificationEventArgs notification)
        {
            // Shown notifications are cleared before the event is raised. Only the title, message
            // and icon are copied, so subscribers do not receive the tag.
            ClearAll();
            var args = new NotificationEventArgs()
            {
                Title = notification.Title,
                Message = notification.Message,
                Icon = notification.Icon
            };
            NotificationReceived?.Invoke(null, args);
        }

        void CreateNotificationChannel()
        {
            manager = (NotificationManager)MainActivity.Instance.ApplicationContext.GetSystemService(Context.NotificationService);

            // Notification channels exist only on Android 8.0 (API 26) and later; older versions
            // need only the manager fetched above.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channelNameJava = new Java.Lang.String(channelName);
                var channel = new NotificationChannel(channelId, channelNameJava, NotificationImportance.Default)
                {
                    Description = channelDescription
                };
                manager.CreateNotificationChannel(channel);
            }

            // Set on every version so ScheduleNotification does not fetch the manager and recreate
            // the channel again.
            channelInitialized = true;
        }

        public void ClearAll()
        {
            try
            {
                // manager stays null until a channel has been created, so ClearAll before
                // Initialize or the first schedule does nothing.
                if (manager != null)
                {
                    manager.CancelAll();
                }
            }
            catch
            {
            }
        }
        public void OpenAd()
        {

        }
        public void UpdateToken()
        {
            // The token update runs on a thread-pool thread, so the caller does not wait for it.
            Task.Run(() =>
            {
                try
                {
                    MyFirebaseIIDService.UpdateToken();
                }

                catch (Exception e)
                {
                }
            });
        }
    }
}

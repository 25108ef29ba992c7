// Stand-in for Firebase (app, analytics, instance id, messaging): nothing is sent; without Play services no token can be had; the host delivers push messages.
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp InitializeApp(Context context) => new FirebaseApp();
    }
}

namespace Firebase.Analytics
{
    public class FirebaseAnalytics : Java.Lang.Object
    {
        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

        public void LogEvent(string name, Bundle parameters)
        {
        }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public void DeleteInstanceId()
        {
        }

        public string GetToken(string authorizedEntity, string scope) => throw new IOException("SERVICE_NOT_AVAILABLE");
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        public const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";

        /// <summary>A message the push service delivers (its fields in the intent's extras) is handed to OnMessageReceived on a worker thread.</summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent.Action == MessagingEvent)
            {
                Task.Run(() => OnMessageReceived(new RemoteMessage(intent.Extras)));
            }
            return StartCommandResult.NotSticky;
        }

        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        readonly Bundle bundle;

        public RemoteMessage(Bundle bundle)
        {
            this.bundle = bundle;
        }

        /// <summary>The notification payload (keys gcm.notification.*), or null when the message has none.</summary>
        public Notification GetNotification() => bundle?.GetString("gcm.notification.title") != null || bundle?.GetString("gcm.notification.body") != null ? new Notification(bundle) : null;

        public class Notification : Java.Lang.Object
        {
            internal Notification(Bundle bundle)
            {
                Title = bundle.GetString("gcm.notification.title");
                Body = bundle.GetString("gcm.notification.body");
                Icon = bundle.GetString("gcm.notification.icon");
                Tag = bundle.GetString("gcm.notification.tag");
            }

            public string Title { get; }

            public string Body { get; }

            public string Icon { get; }

            public string Tag { get; }
        }
    }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification.Builder builder;

            /// <summary>
            /// The channel id is dropped here, while on Android 8 and later it picks the channel
            /// the notification is posted to.
            /// </summary>
            public Builder(Context context, string channelId)
            {
                builder = new Notification.Builder(context);
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                builder.SetContentIntent(intent);
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                builder.SetContentTitle(title);
                return this;
            }

            public Builder SetContentText(string text)
            {
                builder.SetContentText(text);
                return this;
            }

            /// <summary>
            /// The large icon, small icon and defaults are dropped, so the built notification
            /// carries none of them; Android refuses to post a notification that has no small icon.
            /// </summary>
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetDefaults(int defaults) => this;

            public Notification Build() => builder.Build();
        }
    }
}

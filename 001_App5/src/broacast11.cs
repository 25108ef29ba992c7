/*
 * Turns a "children" broadcast into a notification that opens the matching screen for a child. The
 * "active" extra picks the target: "1" opens the medicine list, "2" the appointments and "3" the
 * vaccines. Each target gets the "idChild" extra under the key that screen reads. The notification
 * shows the child name and the MyData text. It uses notifi_id both as the notification id and as
 * the PendingIntent request code.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

namespace App5
{
    [BroadcastReceiver(Exported = false, Label = "children health")]
    [IntentFilter(new String[] { "children" })]

    public class broacast11 : BroadcastReceiver
    {
        private Intent intent2;
        // Holds its starting value only until the first broadcast, then is overwritten from each
        // broadcast's "notifi_id" extra.
        private int notifi_id = 100;

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "children")
            {
                string MyData = intent.GetStringExtra("MyData");
                string ChildName = intent.GetStringExtra("ChildName");
                // Convert.ToInt32 gives 0 when this extra is missing.
                notifi_id = Convert.ToInt32(intent.GetStringExtra("notifi_id"));

               
                    if ((intent.GetStringExtra("active")) == "1")// دواء تناول
                    {
                        intent2 = new Intent(context, typeof(drugTimecs));
                        intent2.PutExtra("from8cs", intent.GetStringExtra("idChild"));
                    }
                    else if ((intent.GetStringExtra("active")) == "2")//موعد
                    {
                        intent2 = new Intent(context, typeof(Ddatecs));
                        intent2.PutExtra("from8cs", intent.GetStringExtra("idChild"));

                    }
                    else if (intent.GetStringExtra("active") == "3")//لقاح
                    {
                        intent2 = new Intent(context, typeof(Acth7));
                        intent2.PutExtra("from4cs", intent.GetStringExtra("idChild"));

                    }
               
                // ClearTop means that if the target activity is already in the task, the
                // activities above it are closed.
                intent2.AddFlags(ActivityFlags.ClearTop);

                // Different request codes keep separate pending intents apart. UpdateCurrent
                // replaces the extras of an existing one with the same code, OneShot lets it fire
                // once, and Immutable stops later changes.
                PendingIntent pintent = PendingIntent.GetActivity(context, notifi_id, intent2, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
                Notification.Builder builder = new Notification.Builder(context).SetContentTitle(" الطفل " + ChildName).
                           SetContentText(" " + MyData + " ").SetDefaults(NotificationDefaults.Sound).SetAutoCancel(true).SetContentIntent(pintent).SetSmallIcon(Resource.Drawable.smallicon);

                NotificationManager notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
                Notification notification = builder.Build();
                // Notify uses the value before the increment. Posting with the same id as an
                // earlier notification replaces that notification.
                notificationManager.Notify(notifi_id++, notification);
            }
        }
    }
}

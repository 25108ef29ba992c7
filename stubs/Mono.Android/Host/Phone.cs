// Stand-in for the Android system around the app: the activity back stack, the windows on the screen, notifications, services, broadcasts and the gallery.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Android.Host
{
    public static class Phone
    {
        /// <summary>The back stack, top last.</summary>
        public static readonly List<Activity> Activities = new List<Activity>();

        /// <summary>Dialog windows shown, top last; each belongs to the activity that is its Context.</summary>
        public static readonly List<Dialog> Dialogs = new List<Dialog>();

        /// <summary>The notification shade, by id.</summary>
        public static readonly SortedDictionary<int, Notification> Notifications = new SortedDictionary<int, Notification>();

        /// <summary>Short messages on the screen (hook for toast stand-ins).</summary>
        public static readonly List<string> Toasts = new List<string>();

        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static int startId;

        public static Assembly AppAssembly { get; private set; }

        /// <summary>How many times the app was started afresh.</summary>
        public static int Launches { get; private set; }

        public static Activity Top => Activities.Count == 0 ? null : Activities[^1];

        /// <summary>The app's data folder: LocalApplicationData (XDG_DATA_HOME on Linux).</summary>
        public static string DataFolder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);

        /// <summary>Starts the app afresh on the calling thread (which becomes the main thread) with the given activity; resources come from app (else the activity's assembly).</summary>
        public static void Launch(Type activity, Assembly app = null)
        {
            Activities.Clear();
            Dialogs.Clear();
            Notifications.Clear();
            Toasts.Clear();
            services.Clear();
            MainLoop.Attach();
            Launches++;
            AppAssembly = app ?? activity.Assembly;
            Application.Context = new Application();
            Application.Context.StartActivity(new Intent(Application.Context, activity));
        }

        internal static void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            var top = Top;
            int index = (intent.Flags & ActivityFlags.ClearTop) != 0 ? Activities.FindIndex(a => a.GetType() == intent.Component) : -1;
            var cleared = index < 0 ? new List<Activity>() : Activities.Skip(index).ToList();
            var next = intent.Component == null ? new OtherApp() : (Activity)Activator.CreateInstance(intent.Component);
            next.Intent = intent;
            next.Caller = caller;
            next.RequestCode = requestCode;
            top?.PerformPause();
            Activities.RemoveAll(cleared.Contains);
            Activities.Add(next);
            next.PerformCreate(true);
            top?.PerformStop();
            cleared.ForEach(a => a.PerformDestroy());
        }

        internal static void Finish(Activity activity)
        {
            if (!Activities.Contains(activity))
            {
                return;
            }
            bool wasTop = activity == Top;
            activity.PerformPause();
            Activities.Remove(activity);
            if (wasTop && activity.RequestCode >= 0)
            {
                activity.Caller?.DeliverResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            if (wasTop)
            {
                Top?.PerformStart();
            }
            activity.PerformStop();
            activity.PerformDestroy();
        }

        internal static void Recreate(Activity activity)
        {
            int i = Activities.IndexOf(activity);
            if (i < 0)
            {
                return;
            }
            var fresh = (Activity)Activator.CreateInstance(activity.GetType());
            fresh.Intent = activity.Intent;
            fresh.Caller = activity.Caller;
            fresh.RequestCode = activity.RequestCode;
            bool wasTop = activity == Top;
            activity.PerformPause();
            activity.PerformStop();
            activity.PerformDestroy();
            Activities[i] = fresh;
            fresh.PerformCreate(wasTop);
        }

        internal static void StartService(Intent intent)
        {
            if (!services.TryGetValue(intent.Component, out var service))
            {
                services[intent.Component] = service = (Service)Activator.CreateInstance(intent.Component, true);
            }
            service.OnStartCommand(intent, 0, ++startId);
        }

        /// <summary>Delivers to each [BroadcastReceiver] of the loaded app assemblies whose [IntentFilter] names the action, on the main thread.</summary>
        internal static void SendBroadcast(Intent intent)
        {
            var receivers = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android"))
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(typeof(BroadcastReceiver)) && t.GetCustomAttribute<BroadcastReceiverAttribute>() != null
                    && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
            foreach (var type in receivers)
            {
                MainLoop.Post(() => ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application.Context, intent));
            }
        }

        /// <summary>The id of this install: made once, kept in the data folder.</summary>
        internal static string AndroidId()
        {
            string file = Path.Combine(DataFolder, "android_id");
            if (!File.Exists(file))
            {
                File.WriteAllText(file, Guid.NewGuid().ToString("N")[..16]);
            }
            return File.ReadAllText(file);
        }

        /// <summary>Another app started by an intent without a component (the browser, the store, a chooser).</summary>
        internal class OtherApp : Activity
        {
            /// <summary>The gallery, for GET_CONTENT of images: the host types a file's path into "file", then taps OK (back cancels).</summary>
            protected override void OnCreate(Bundle savedInstanceState)
            {
                var target = Intent.Target ?? Intent;
                if (target.Action == Intent.ActionGetContent && target.MimeType == "image/*")
                {
                    var file = new EditText(this) { ContentDescription = "file" };
                    var ok = new Button(this) { Text = "OK" };
                    ok.Click += (s, e) =>
                    {
                        ResultCode = Result.Ok;
                        ResultData = new Intent(null, Android.Net.Uri.Parse(new Uri(Path.GetFullPath(file.Text)).AbsoluteUri));
                        Finish();
                    };
                    var root = new LinearLayout(this);
                    root.AddView(file);
                    root.AddView(ok);
                    Window.DecorView = root;
                }
            }
        }
    }
}

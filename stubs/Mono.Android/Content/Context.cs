// Stand-in for Android.Content.Context: system services, shared preferences, resources and starting activities, services and broadcasts.
using System.Reflection;
using Android.App;
using Android.Content.Res;
using Android.Host;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";
        static readonly Resources resources = new Resources();

        /// <summary>The launch this context belongs to: a relaunch ends the old process, so its left-over threads broadcast nothing.</summary>
        readonly int launch = Phone.Launches;

        internal virtual Assembly ResourceAssembly => Phone.AppAssembly;

        public Context ApplicationContext => Application.Context;

        public Resources Resources => resources;

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public AssetManager Assets { get; } = new AssetManager();

        public Java.Lang.Object GetSystemService(string name) => name switch
        {
            NotificationService => new NotificationManager(),
            InputMethodService => new InputMethodManager(),
            "layout_inflater" => new LayoutInflater(this),
            _ => null
        };

        /// <summary>
        /// Each call builds a new preferences object and the mode is ignored, whereas Android
        /// returns one shared instance for each name.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public virtual void StartActivity(Intent intent) => Phone.StartActivity(intent, null, -1);

        public void StartService(Intent service) => Phone.StartService(service);

        public void SendBroadcast(Intent intent)
        {
            if (launch == Phone.Launches)
            {
                Phone.SendBroadcast(intent);
            }
        }
    }
}

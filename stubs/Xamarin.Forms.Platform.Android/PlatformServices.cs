// Stand-in for the Android platform services of Xamarin.Forms: the main loop of the stand-in Android, timers it pumps, animations that finish at once, isolated storage in the data folder.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Util;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly Context context;

        public PlatformServices(Context context)
        {
            this.context = context;
        }

        public bool IsInvokeRequired => !MainLoop.IsMainThread;

        /// <summary>
        /// Always Light in this stub; on Android the theme follows the night bit of the
        /// configuration's UI mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => MainLoop.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => MainLoop.Post(() =>
        {
            if (callback())
            {
                StartTimer(interval, callback);
            }
        }, interval);

        /// <summary>
        /// This ticker reports the system as disabled and never ticks, unlike the Android ticker,
        /// which fires on each animation frame.
        /// </summary>
        public Ticker CreateTicker() => new DisabledTicker();

        /// <summary>The loaded assemblies, after those the app references (as an Android app has them all loaded).</summary>
        public Assembly[] GetAssemblies()
        {
            foreach (var name in context.GetType().Assembly.GetReferencedAssemblies())
            {
                Assembly.Load(name);
            }
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();
        }

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore();

        public void OpenUriAction(Uri uri) => context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString())));

        public void QuitApplication() => (context as Activity)?.Finish();

        /// <summary>A text-size estimate: 14 sp characters about 0.55 em wide, one line.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = view.GetType().GetProperty("Text")?.GetValue(view) as string ?? "";
            return new SizeRequest(new Size(Math.Min(widthConstraint, text.Length * 14 * 0.55 + 16), 14 * 1.5 + 16));
        }

        /// <summary>The app's isolated storage (UriImageSource's cache): the folder isolated-storage in the data folder.</summary>
        class UserStore : IIsolatedStorageFile
        {
            static string Full(string path) => Path.Combine(Phone.DataFolder, "isolated-storage", path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(Full(path)));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        class DisabledTicker : Ticker
        {
            public override bool SystemEnabled => false;

            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }
    }

    class StandInDeviceInfo : DeviceInfo
    {
        readonly DisplayMetrics metrics;

        public StandInDeviceInfo(DisplayMetrics metrics)
        {
            this.metrics = metrics;
        }

        public override Size PixelScreenSize => new Size(metrics.WidthPixels, metrics.HeightPixels);

        public override Size ScaledScreenSize => new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);

        public override double ScalingFactor => metrics.Density;
    }
}

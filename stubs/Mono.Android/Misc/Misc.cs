// Stand-in for small parts of Mono.Android: runtime attributes, logging, display metrics, settings, URIs, framework resource ids.
using System;
using Android.Content;
using Android.Host;

namespace Android
{
    public class Resource
    {
        public class Color
        {
            public const int Transparent = 0x0106000d;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>The designer fields already hold the final ids.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Returns 0 whatever it writes, unlike Android's Log.d, which returns the number of bytes
        /// written.
        /// </summary>
        public static int Debug(string tag, string msg)
        {
            System.Diagnostics.Debug.WriteLine($"D/{tag}: {msg}");
            return 0;
        }
    }

    /// <summary>The stand-in device: a 1080x2160 px phone at density 2.75 (393x785 dp).</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels => 1080;

        public int HeightPixels => 2160;

        public float Density => 2.75f;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// Only android_id gives a value; every other name gives null, where Android returns
            /// the stored secure setting.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? Phone.AndroidId() : null;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string uri;

        Uri(string uri)
        {
            this.uri = uri;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uri;
    }
}

namespace Android.Media
{
    /// <summary>Plays nothing, so playback completes as soon as it starts; keeps its state.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        bool released;

        public bool IsPlaying { get; private set; }

        public event EventHandler Prepared;

        public event EventHandler Completion;

        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer();

        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
        {
        }

        public void Prepare() => MainLoop.Post(() => Prepared?.Invoke(this, EventArgs.Empty));

        public void Start()
        {
            IsPlaying = !released;
            if (IsPlaying)
                MainLoop.Post(() =>
                {
                    IsPlaying = false;
                    Completion?.Invoke(this, EventArgs.Empty);
                });
        }

        public void Release()
        {
            released = true;
            IsPlaying = false;
        }
    }
}

// Namespaces the code only imports.
namespace Android.Accounts
{
    class Namespace
    {
    }
}

namespace Android.Renderscripts
{
    class Namespace
    {
    }
}

namespace Android.Telephony
{
    class Namespace
    {
    }
}

namespace Android.Text
{
    class Namespace
    {
    }
}

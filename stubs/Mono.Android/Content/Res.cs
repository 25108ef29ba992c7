// Stand-in for Android.Content.Res: the device's display and locale, colour lists and assets.
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; } = new Java.Util.Locale();
    }

    public class ColorStateList : Java.Lang.Object
    {
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList();
    }

    /// <summary>The app ships no assets here: each file opens as an empty one.</summary>
    public class AssetManager : Java.Lang.Object
    {
        public AssetFileDescriptor OpenFd(string fileName) => new AssetFileDescriptor();
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        public Java.IO.FileDescriptor FileDescriptor { get; } = new Java.IO.FileDescriptor();

        public long StartOffset => 0;

        public long Length => 0;

        public void Close()
        {
        }
    }
}

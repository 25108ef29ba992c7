// Stand-in for FFImageLoading.Forms.Platform (not served here): the Android renderer of CachedImage; the image view loads on its own here, taking a file name that is no file from the app's drawables, whatever its case.
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Host;
using Xamarin.Forms.Platform.Android;

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer : ViewRenderer
    {
        public CachedImageRenderer(Context context) : base(context)
        {
        }

        public static void Init(bool? enableFastRenderer)
        {
            CachedImage.BundledImage = name => Phone.AppAssembly.GetManifestResourceNames().FirstOrDefault(n => n.StartsWith($"Resources/drawable/{Path.GetFileNameWithoutExtension(name)}.", StringComparison.OrdinalIgnoreCase))
                is string drawable ? Phone.AppAssembly.GetManifestResourceStream(drawable) : null;
        }
    }
}

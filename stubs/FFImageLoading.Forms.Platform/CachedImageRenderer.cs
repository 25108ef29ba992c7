// Stand-in for FFImageLoading.Forms.Platform (not served here): the Android renderer of CachedImage; the image view loads on its own here, so there is nothing to set up.
using Android.Content;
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
        }
    }
}

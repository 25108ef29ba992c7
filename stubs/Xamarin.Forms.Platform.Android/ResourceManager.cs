// Stand-in for Xamarin.Forms.Platform.Android's ResourceManager: the app's drawables by name.
using System.IO;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.Graphics;
using Android.Host;

namespace Xamarin.Forms.Platform.Android
{
    public static class ResourceManager
    {
        /// <summary>The app's drawable named as the file name without its extension, decoded; null when it has none of that name (as BitmapFactory answers on Android).</summary>
        public static Task<Bitmap> GetBitmapAsync(Resources resource, string name) =>
            Task.Run(() => BitmapFactory.DecodeResource(resource, AppResources.Value(Phone.AppAssembly, "Drawable", Path.GetFileNameWithoutExtension(name))));
    }
}

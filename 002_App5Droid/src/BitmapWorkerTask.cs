using System.IO;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Xamarin.Forms;

namespace App5.Droid
{
    /// <summary>
    /// Reads the picked image, turns it upright by the media-store orientation (-1 or 0 leave it
    /// as it is), encodes it as JPEG off the main thread and publishes the bytes on the main
    /// thread as "ImageSelected".
    /// </summary>
    public class BitmapWorkerTask : AsyncTask<int, int, byte[]>
    {
        readonly ContentResolver _contentResolver;
        readonly Android.Net.Uri _uri;

        public BitmapWorkerTask(ContentResolver contentResolver, Android.Net.Uri uri)
        {
            _contentResolver = contentResolver;
            _uri = uri;
        }

        protected override byte[] RunInBackground(params int[] @params)
        {
            Bitmap bitmap;
            using (var stream = _contentResolver.OpenInputStream(_uri))
            {
                bitmap = BitmapFactory.DecodeStream(stream);
            }
            if (@params[0] > 0)
            {
                var matrix = new Matrix();
                matrix.PostRotate(@params[0]);
                bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
            }
            using (var output = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, output);
                return output.ToArray();
            }
        }

        protected override void OnPostExecute(byte[] result)
        {
            MessagingCenter.Send(result, "ImageSelected");
        }
    }
}

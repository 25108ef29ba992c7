/*
 * Opens the system chooser for picking an image, started from MainActivity with request code 1, so
 * its OnActivityResult receives the chosen photo.
 */
using Android.App;
using Android.Content;
using App5.Code;
using App5.Droid;
using Xamarin.Forms;

namespace App5.Droid
{
    public class PhotoGalleryAndroid : PhotoGalleryInterface
    {
        public void BringUpPhotoGallery()
        {
            var imageIntent = new Intent();
            imageIntent.SetType("image/*");
            imageIntent.SetAction(Intent.ActionGetContent);

            ((Activity)MainActivity.Instance).StartActivityForResult(Intent.CreateChooser(imageIntent, "Select photo"), 1);
        }
    }
}

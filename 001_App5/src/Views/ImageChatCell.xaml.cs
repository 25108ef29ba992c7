/*
 * Chat cell view whose tapped post image opens in the app's photo viewer.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageChatCell : ContentView
    {
        public ImageChatCell()
        {
            // Any exception from loading the XAML is caught and ignored, so construction still
            // finishes.
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        private void ImgPostImageTap_Tapped(object sender, EventArgs e)
        {
            // Opening the viewer is queued onto the UI thread.
            Device.BeginInvokeOnMainThread(() =>
            {

                App.OpenPhotoViewer(ImgPostImage.Source, false);//open image viewer
            });
        }
    }
}

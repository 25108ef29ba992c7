/*
 * A Xamarin.Forms view that shows a chat image, and tapping it passes the image's source to the
 * app's photo viewer on the main thread.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelfImageChatCell : ContentView
    {
        public SelfImageChatCell()
        {
            try {
                // Any exception from loading the XAML is discarded, so construction still
                // succeeds.
                InitializeComponent();
            } catch(Exception) { }
        }

        private void ImgPostImageTap_Tapped(object sender, EventArgs e) => Device.BeginInvokeOnMainThread(() =>
        {
            App.OpenPhotoViewer(ImgPostImage.Source, false);
        });
    }
}

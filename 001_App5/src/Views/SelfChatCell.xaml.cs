/*
 * Code-behind for a chat cell view that builds its XAML layout and, when the post image is tapped,
 * passes that image's source to the app's photo viewer.
 */
using System;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelfChatCell: ContentView
    {
        public SelfChatCell()
        {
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
            // The viewer call is queued to run later on the UI thread, not run inline inside the
            // tap handler.
            Device.BeginInvokeOnMainThread(() =>
            {
                App.OpenPhotoViewer(ImgPostImage.Source, false);
            });
        }
    }
}

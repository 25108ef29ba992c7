/*
 * A chat view loads its compiled XAML layout when it is built, and a tap handler opens the post
 * image it shows in the app's photo viewer.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using System;


namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatCell : ContentView
    {
        public ChatCell()
        {
            // Any exception from loading the XAML is discarded, so construction completes either
            // way.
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

            // The viewer is opened on the main thread because Xamarin.Forms UI changes must run
            // there.
            Device.BeginInvokeOnMainThread(() => {
                App.OpenPhotoViewer(ImgPostImage.Source, false);
            });
           
        }


    }
}

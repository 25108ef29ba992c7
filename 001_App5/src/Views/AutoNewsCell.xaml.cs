using App5.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutoNewsCell : ContentView
    {

        public AutoNewsCell()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The test reads the control's ClassId, not the failed source, so the XAML must set
        /// ClassId for the fallback to apply; a null ClassId throws and lands in the catch.
        /// </summary>
        private void CachedImage_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
        {
            try
            {
                //Error loading an image, load the default image if url was from YouTube
                if (((CachedImage)sender).ClassId.Contains("maxresdefault"))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ((CachedImage)sender).Source = "YoutubeDefault.jpg";
                    });

                }
            }
            catch { }
        }

        /// <summary>
        /// Shares the bound news item through the platform share sheet; if the BindingContext is
        /// not an AutomaticNew, the tap does nothing, unlike ViewPostPhoto_Tapped, which shows an
        /// alert.
        /// </summary>
        private void TapShare_Tapped(object sender, EventArgs e)
        {
            // Both tap handlers read the item from the cell's BindingContext, and any other
            // context type gives null here.
            var item = BindingContext as SharedModel.AutomaticNew;
            if (item != null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The item's Url goes in as Uri, while Title and Subject both get the title
                    // followed by a newline.
                    await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
                    {
                        Uri = item.Url,
                        Title = $"{item.Title} {Environment.NewLine}",
                        Subject = $"{item.Title} {Environment.NewLine}"
                    });
                });
            }
        }

        private void ViewPostPhoto_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as SharedModel.AutomaticNew;
            // Without a bound item, a generic alert is shown on the main page and nothing is
            // opened.
            if (item == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                  {
                      await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                  });                    
                return;
            }
            else
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Url must be an absolute URI, since the Uri constructor with UriKind.Absolute
                    // throws on a relative or malformed string.
                    await Launcher.OpenAsync(new Uri(item.Url, UriKind.Absolute));
                });
        }
    }
}

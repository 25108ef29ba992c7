/*
 * Displays one news item: when the binding context changes, the labels and image are filled from a
 * bound AutomaticNew. Two tap handlers read BindingContext at tap time, so they act on whatever
 * item is bound then. One shares the item's title and Url through the system share sheet, and the
 * other opens the Url.
 */
using FFImageLoading.Forms;
using SharedModel;
using System;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace App5.News.NewsComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApiNewsView : StackLayout
    {
        // when pressed the share button
        private void TapShare_Tapped(object sender, EventArgs e)
        {
            var value = BindingContext as AutomaticNew;
            
            // Sharing does nothing when no AutomaticNew is bound, while the open-link handler
            // shows an alert instead.
            if (value != null)
            {
                Device.BeginInvokeOnMainThread(async () => await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest
                {
                    Uri = value.Url,
                    Title = value.Title + " " + Environment.NewLine,
                    Subject = value.Title + " " + Environment.NewLine,
                }));
            }

        }
        public ApiNewsView()
        {
            InitializeComponent();

        }

        // load the binded values from viewModel
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Only the image is cleared up front, so a null or non-AutomaticNew context leaves no
            // picture from the previous item, though the text labels keep their old values.
            image.Source = null;
            
            var value = BindingContext as AutomaticNew;
            if (value != null)
            {
                
                title.Text = value.Title;
                image.Source = value.UrlToImage;
                description.Text = value.Description;

                // A null Author still yields " . ", since C# concatenation treats null as empty.
                source.Text = value.Author + " . ";

                published.Text = value.LocalTime;

            }

        }


        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var item = BindingContext as AutomaticNew;
            if (item is null)
            {
                Device.BeginInvokeOnMainThread(async () => await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK"));
                return;
            }

            // item.Url must be an absolute URI, because the Uri constructor with UriKind.Absolute
            // rejects relative or malformed text.
            Device.BeginInvokeOnMainThread(async () => await Xamarin.Essentials.Launcher.OpenAsync(new Uri(item.Url, UriKind.Absolute)));
        }
    }
}

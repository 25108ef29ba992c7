/*
 * Shows one news item from the bound AutomaticNew in the image and labels, and lets the user share
 * it or open its link. OnBindingContextChanged fills the view whenever the context changes, while
 * both tap handlers reread the context when tapped, so they act on the item bound at that moment.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.News.NewsComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApiWideNewsView : StackLayout
    {
        public ApiWideNewsView()
        {
            InitializeComponent();
        }
    

        /// <summary>
        /// Shares the item's Url, using its title plus a line break as both title and subject; if
        /// the context is not an AutomaticNew, the tap does nothing.
        /// </summary>
        void TapShare_Tapped(object sender, EventArgs e)
        {
            SharedModel.AutomaticNew ApiResult = this.BindingContext as SharedModel.AutomaticNew;
            if (ApiResult != null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var request = new ShareTextRequest()
                    {
                        Uri = ApiResult.Url
                    };
                    request.Title = $"{ApiResult.Title} {Environment.NewLine}";
                    request.Subject = $"{ApiResult.Title} {Environment.NewLine}";

                    await Xamarin.Essentials.Share.RequestAsync(request);
                });
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Clearing the image first means a view given a null or non-AutomaticNew context does
            // not keep showing the previous item's picture.
            image.Source = null;
            SharedModel.AutomaticNew ApiResult = this.BindingContext as SharedModel.AutomaticNew;
            if (ApiResult != null)
            {
                image.Source = ApiResult.UrlToImage;
                description.Text = ApiResult.Title;
                source.Text = ApiResult.Author + " . ";
                published.Text = ApiResult.LocalTime;
            }

        }

        /// <summary>
        /// Opens Url in the system launcher, where Url must be absolute or the Uri constructor
        /// throws; without a bound item, an alert is shown instead.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            SharedModel.AutomaticNew ApiResult = this.BindingContext as SharedModel.AutomaticNew;

            if (ApiResult == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                await Launcher.OpenAsync(new Uri(ApiResult.Url, UriKind.Absolute));
            });
        }
    }
}

/*
 * Fills a list cell's image, description, source and publish-time labels from its bound TrendItem
 * each time the binding context changes.
 */
using App5.News.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.News.NewsComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsView : ViewCell
    {
        public NewsView()
        {
            InitializeComponent();
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The image is cleared before the type check, so a reused cell whose new context is
            // null or not a TrendItem does not keep the previous item's picture.
            image.Source = null;
            TrendItem NewsItem = BindingContext as TrendItem;
            if (NewsItem == null)
                return;
            image.Source = (ImageSource)NewsItem.UrlToImage;
            description.Text = NewsItem.Description;
            source.Text = NewsItem.Author + " . ";
            published.Text = NewsItem.Published;
        }
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var item = (sender as Label)?.BindingContext;
            var view = (viewCell?.Parent?.Parent as BindableObject)?.BindingContext;
        }
    }
}

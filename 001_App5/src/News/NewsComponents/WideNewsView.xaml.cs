/*
 * Fills a list cell from a TrendItem, copying its image, description, author and published text
 * into named controls each time the binding context changes.
 */
using App5.News.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.News.NewsComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WideNewsView : ViewCell
    {
        public WideNewsView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Cleared before the type check so a reused cell never keeps the previous item's image
            // when the new context is null or not a TrendItem.
            image.Source = null;

            var trendItem = BindingContext as TrendItem;
            if (trendItem == null)
                return;

            image.Source = trendItem.UrlToImage;
            description.Text = trendItem.Description;
            // The author is followed by a " . " separator.
            source.Text = trendItem.Author + " . ";
            published.Text = trendItem.Published;
        }

        private async void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            var label = sender as Label;
            var obj = label.BindingContext;

            var obj2 = this.viewCell.Parent.Parent.BindingContext;
        }
    }
}

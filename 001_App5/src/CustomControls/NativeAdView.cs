/*
 * Placeholder for an ad slot: the constructor sets a 360 height request and margins, then fills
 * the view with a grid holding a faint, centered "AD" label.
 */
using Xamarin.Forms;

namespace App5.CustomControls
{
    public class NativeAdView : ContentView
    {
       

        public NativeAdView()
        {
            // Set default height for ad display
            HeightRequest = 360;
            // Thickness takes left, top, right, bottom, so this gives 8 on three sides and none at
            // the bottom.
            Margin = new Thickness(8, 8, 8, 0);
            SetPlaceholderContent();
        }

        private void SetPlaceholderContent()
        {
            var grid = new Grid();
            // White at 0.3 opacity keeps the label faint, and the expanding Center options center
            // it within the grid.
            var label = new Label
            {
                Text = "AD",
                FontSize = 48,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                Opacity = 0.3,
                VerticalOptions = new LayoutOptions(LayoutAlignment.Center, true),
                HorizontalOptions = new LayoutOptions(LayoutAlignment.Center, true)
            };
            grid.Children.Add(label);
            Content = grid;
        }
    }
}

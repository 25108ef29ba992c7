/*
 * Builds a compact row of a 15-by-15 icon followed by a 12-point caption whose colour comes from
 * StyleKit, so these rows share one caption colour.
 */
using Xamarin.Forms;

namespace Cards
{
    /// <summary>
    /// A small icon with a text beside it.
    /// </summary>
    public class IconLabelView : ContentView
    {
        public IconLabelView(FileImageSource icon, string text)
        {
            // A horizontal stack with the image first and then the label, which is centred
            // vertically against the icon.
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Image { Source = icon, WidthRequest = 15, HeightRequest = 15 },
                    new Label { Text = text, FontSize = 12, TextColor = StyleKit.LightTextColor, VerticalOptions = LayoutOptions.Center }
                }
            };
        }
    }
}

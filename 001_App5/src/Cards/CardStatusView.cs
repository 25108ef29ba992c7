/*
 * Shows a single 40 by 40 clock icon from StyleKit, centered both ways in its space.
 */
using Xamarin.Forms;

namespace Cards
{
    public class CardStatusView : ContentView
    {
        public CardStatusView()
        {
            // Each Set call appends a Setter and returns the same Style, so the calls chain into
            // one 40 by 40 centered image style.
            var imageStyle = new Style(typeof(Image))
                .Set (VisualElement.HeightRequestProperty, 40)
                .Set (VisualElement.WidthRequestProperty, 40)
                .Set (View.HorizontalOptionsProperty, LayoutOptions.Center)
                .Set (View.VerticalOptionsProperty, LayoutOptions.Center);

            Content = new StackLayout {
				Spacing = 0,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Children = {
					new Image { Style = imageStyle, Source = StyleKit.Icons.SmallClock},
				}   
			};
        }
    }
}

/*
 * Shows a notification card's Title as one 16-point label in StyleKit's light text color. The
 * label sits on a white background, inset 10 units from the left and centered vertically.
 */
using Xamarin.Forms;

namespace Cards
{
    public class CardDetailsViewPowiadomienia : ContentView
    {

        public CardDetailsViewPowiadomienia(CardPowiadomienia card)
        {
            BackgroundColor = Color.White;
            //title
            var titleLabel = new Label()
            {
                Text = card.Title,
                FontSize = 16,
                TextColor = StyleKit.LightTextColor
            };



            Content = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = {
				    titleLabel
			    }
            };
        }

    }
}

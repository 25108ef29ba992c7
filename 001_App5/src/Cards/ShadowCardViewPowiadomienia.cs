/*
 * Builds a notification card: a grid of status strip, details, two icon-and-label cells and a
 * config icon, drawn inside a 125-high relative layout over a shadow image stretched to the
 * layout's full size.
 */
using Xamarin.Forms;

namespace Cards {
    public class ShadowCardViewPowiadomienia : ContentView {
		public ShadowCardViewPowiadomienia (CardPowiadomienia card)
		{
			var grid = new Grid {
				Padding = new Thickness (0, 1, 1, 1),
				RowSpacing = 1,
				ColumnSpacing = 1,
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};

			// The 70-unit top row holds the card details and the 30-unit bottom row holds the icon
			// cells.
			grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (70) });
			grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (30) });
			// The fixed 4-unit first column is the status strip; the star column takes whatever
			// width the 100 and 50 columns leave.
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (4) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (100) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (50) });

			// Column 0 to 1 and row 0 to 2 are end-exclusive, so the status view fills column 0
			// across both rows.
			grid.Children.Add (new CardStatusView (), 0, 1, 0, 2);
			// The details span columns 1 to 3 of the top row only.
			grid.Children.Add (new CardDetailsViewPowiadomienia (card), 1, 4, 0, 1);
			grid.Children.Add (new IconLabelView (card.StatusMessageFileSource, card.StatusMessage), 1, 1);
			grid.Children.Add (new IconLabelView (card.ActionMessageFileSource, card.Czas), 2, 1);
			grid.Children.Add (new ConfigIconView (), 3, 1);

			var cardShadowLayout = new RelativeLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 125,
				Padding = new Thickness (0,0,0,0),
			};
			// Added before the grid, so the shadow is drawn beneath the card contents.
			cardShadowLayout.Children.Add (new Image
                {
                    Source=StyleKit.Icons.Shadow0240,
                    Aspect = Aspect.Fill
                }, Constraint.Constant(0), Constraint.Constant(0),
                Constraint.RelativeToParent (parent => parent.Width),
                Constraint.RelativeToParent (parent => parent.Height));


			//position and size the card contents
			cardShadowLayout.Children.Add (
				grid,
				Constraint.Constant (10),
				Constraint.Constant (10),
				Constraint.RelativeToParent (parent => parent.Width - 15),
				Constraint.RelativeToParent (parent => parent.Height - 0));

			Content = cardShadowLayout;
		}
	}
}

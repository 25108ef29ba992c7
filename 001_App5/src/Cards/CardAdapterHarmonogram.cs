/*
 * Builds a vertical list of schedule cards for the page given to the constructor, which is passed
 * to each card built by CardViewHarmonogram.GetHarmonogramCard. Each card is followed by a
 * one-unit separator, and group headers can be placed between cards. Items appear in the order the
 * add methods are called. The list is handed out wrapped in a scroll view.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Cards
{
    public class CardAdapterHarmonogram
    {
        private StackLayout cardstack;
        private Page strona;
        public CardAdapterHarmonogram(Page strona)
        {
            this.strona = strona;

            // Spacing is zero so the separators alone mark the boundary between cards.
            this.cardstack = new StackLayout()
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
        }

        public void dodajKarty(List<CardHarmonogram> karty)
        {
   
            foreach (CardHarmonogram k in karty)
            {
                cardstack.Children.Add(CardViewHarmonogram.GetHarmonogramCard(k,strona));
                // The separator uses the same gray as the group header background, so headers and
                // dividers match.
                cardstack.Children.Add(new BoxView() { BackgroundColor = Color.FromHex("e8e8e8"), HeightRequest = 1 });

            }
        }

        /// <summary>
        /// The header is a bold gray label inside a padded strip, added at the current end of the
        /// list.
        /// </summary>
        public void Dodajgrupe(string tytul)
        {
            cardstack.Children.Add(new StackLayout()
            {
            
                Children =
			{
				new Label()
				{
					Text = tytul,

					BackgroundColor = Color.Transparent,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					TextColor = Color.Gray,
					FontAttributes = FontAttributes.Bold,
				
				},
           
			},Padding=new Thickness(5,5),
                BackgroundColor = Color.FromHex("e8e8e8")
            });
        }

        public void dodajKarte(CardHarmonogram c)
        {
            cardstack.Children.Add(CardViewHarmonogram.GetHarmonogramCard(c,strona));
            cardstack.Children.Add(new BoxView() { BackgroundColor = Color.FromHex("e8e8e8"), HeightRequest = 1 });
        }

        /// <summary>
        /// Each read builds a new ScrollView and wrapper around the same cardstack, so cards added
        /// after a read still show through it.
        /// </summary>
        public ScrollView content
        {
            get
            {
                return new ScrollView
                {
                    Content = new StackLayout
                    {

                        Children =
					{
						cardstack
					}
                    }
                };

            }
        }
    }
}

/*
 * Collects notification cards, each wrapped in a ShadowCardViewPowiadomienia, plus plain text
 * group headers into one stack. Items appear in the order they are added, and the stack is exposed
 * inside a scroll view.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Cards
{
    class CardAdapterPowiadomienia
    {
        private StackLayout cardstack;

        public CardAdapterPowiadomienia()
        {

            // Spacing and padding are zero and no separators are added, so cards sit directly
            // against each other.
            this.cardstack = new StackLayout()
            {
                Spacing = 0,
                Padding=new Thickness(0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
        }

        public void dodajKarty(List<CardPowiadomienia> karty)
        {

            foreach (CardPowiadomienia k in karty)
            {
                cardstack.Children.Add(new ShadowCardViewPowiadomienia(k));
            }
        }

        public void Dodajgrupe(string tytul)
        {
            // The header here is a bare label on a silver background, with no padding strip.
            cardstack.Children.Add(new Label()
            {
                Text = tytul,

                BackgroundColor = Color.Silver,
                HorizontalOptions = LayoutOptions.FillAndExpand
            });
        }

        public void dodajKarte(CardPowiadomienia c)
        {
            cardstack.Children.Add(new ShadowCardViewPowiadomienia(c));
        }

        /// <summary>
        /// Each read wraps the same shared cardstack in a new ScrollView.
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

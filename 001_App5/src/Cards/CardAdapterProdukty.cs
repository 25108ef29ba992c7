/*
 * Collects product cards, each wrapped in a CardViewProdukty, plus plain text group headers into
 * one stack. Items appear in the order they are added, and the stack is exposed inside a scroll
 * view.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Cards
{
    class CardAdapterProdukty
    {
        private StackLayout cardstack;

        public CardAdapterProdukty()
        {

            // Spacing is zero and no separators are inserted, so adjacent product cards touch.
            this.cardstack = new StackLayout()
            {
                Spacing = 0,
                
                VerticalOptions = LayoutOptions.StartAndExpand
            };
        }

        public void dodajKarty(List<CardProdukty> karty)
        {

            foreach (CardProdukty k in karty)
            {
                cardstack.Children.Add(new CardViewProdukty(k));
            }
        }

        public void Dodajgrupe(string tytul)
        {
            // The group header is a label on a silver background that fills the width.
            cardstack.Children.Add(new Label()
            {
                Text = tytul,
               
                BackgroundColor = Color.Silver,
                HorizontalOptions = LayoutOptions.FillAndExpand
            });
        }

        public void dodajKarte(CardProdukty c)
        {
            cardstack.Children.Add(new CardViewProdukty( c));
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

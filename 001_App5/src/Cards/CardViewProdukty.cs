using App5;
using Xamarin.Forms;

namespace Cards
{
    /// <summary>
    /// One product card; a tap opens the product's OpisProduktu.
    /// </summary>
    public class CardViewProdukty : ContentView
    {
        public CardViewProdukty(CardProdukty card)
        {
            Content = new CardDetailsViewProdukty(card) { HeightRequest = 50 };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => card.context.Navigation.PushAsync(new OpisProduktu(card.p));
            GestureRecognizers.Add(tap);
        }
    }
}

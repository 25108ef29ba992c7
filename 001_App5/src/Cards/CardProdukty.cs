using Xamarin.Forms;
using App5.Modele;

namespace Cards
{
    /// <summary>
    /// Model for one product card of Produkty: the product and the page that shows it.
    /// </summary>
    public class CardProdukty
    {
        public Produkt p;
        public ContentPage context;

        public CardProdukty(ContentPage context, Produkt p)
        {
            this.context = context;
            this.p = p;
        }

        public string Title { get; set; }
    }
}

using Xamarin.Forms;

namespace Cards
{
    /// <summary>
    /// Model for one entry of the points history: its points, description and time.
    /// </summary>
    public class CardPowiadomienia
    {
        public int id { get; set; }
        public int punkty { get; set; }
        public string Title { get; set; }
        public string Czas { get; set; }
        public string StatusMessage => punkty + " pkt";
        public FileImageSource StatusMessageFileSource { get; set; }
        public FileImageSource ActionMessageFileSource { get; set; }
    }
}

namespace App5.Models
{
    /// <summary>
    /// An item that ItemDetailViewModel shows, titled by its text.
    /// </summary>
    public class Item
    {
        public string Text { get; set; }
    }
}

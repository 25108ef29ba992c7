/*
 * Wraps an optional Item for a detail page and uses the item's Text as the page title.
 */
using App5.Models;

namespace App5.ViewModels
{
    public class ItemDetailViewModel : BaseViewModel
    {
        public Item Item { get; set; }
        public ItemDetailViewModel(Item item = null)
        {
            Title = item?.Text;
            Item = item;
        }
    }
}

/*
 * A menu entry that pairs a MenuItemType identifier with its display title.
 */
namespace App5.Models
{
    public class HomeMenuItem
    {
        public MenuItemType Id { get; set; }

        public string Title { get; set; }
    }
}

/*
 * Four menu choices; their underlying values run 0 to 3 in the declared order.
 */
namespace App5.Models
{
    public enum MenuItemType
    {
        Home,
        Verify,
        OLApp,
        FAQ
    }
}

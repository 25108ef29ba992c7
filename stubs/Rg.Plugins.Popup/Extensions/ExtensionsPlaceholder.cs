// Stand-in for Rg.Plugins.Popup (not served here): the Extensions namespace, named in usings only.
namespace Rg.Plugins.Popup.Extensions
{
    internal static class ExtensionsPlaceholder
    {
    }
}

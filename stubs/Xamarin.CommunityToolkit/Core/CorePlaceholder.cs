// Stand-in for Xamarin.CommunityToolkit (not served here): the Core namespace, named in a using only.
namespace Xamarin.CommunityToolkit.Core
{
    internal static class CorePlaceholder
    {
    }
}

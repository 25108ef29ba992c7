// Stand-in for Xamarin.CommunityToolkit (not served here): the Helpers namespace, named in a using only.
namespace Xamarin.CommunityToolkit.Helpers
{
    internal static class HelpersPlaceholder
    {
    }
}

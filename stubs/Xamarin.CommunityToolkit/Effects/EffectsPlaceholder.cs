// Stand-in for Xamarin.CommunityToolkit (not served here): the Effects namespace, named in a using only.
namespace Xamarin.CommunityToolkit.Effects
{
    internal static class EffectsPlaceholder
    {
    }
}

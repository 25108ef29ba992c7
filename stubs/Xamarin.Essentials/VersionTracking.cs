// Stand-in for Xamarin.Essentials (not usable here): the running app's version, taken from its assembly.
using System.Reflection;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        public static string CurrentVersion =>
            (Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly())?.GetName().Version?.ToString();
    }
}

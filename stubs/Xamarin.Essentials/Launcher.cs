// Stand-in for Xamarin.Essentials (not usable here): other apps are not on this host, so what is to be opened is written to the console.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.Out.WriteLine($"[launcher] open {uri}");
            return Task.CompletedTask;
        }

        public static Task<bool> TryOpenAsync(string uri)
        {
            Console.Out.WriteLine($"[launcher] open {uri}");
            return Task.FromResult(true);
        }
    }
}

// Stand-in for Xamarin.Essentials (not usable here): there is no browser on this host, so the page to open is written to the console.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Console.Out.WriteLine($"[browser] open {uri}");
            return Task.CompletedTask;
        }
    }
}

// Stand-in for Xamarin.Essentials (not usable here): there is no share sheet on this host, so what is shared is written to the console.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.Out.WriteLine($"[share] {request.Title?.Trim()} | {request.Subject?.Trim()} | {request.Uri}");
            return Task.CompletedTask;
        }
    }
}

// Stand-in for Xamarin.Essentials (not usable here): the vibrator is a device, so a vibration is written to the console.
using System;

namespace Xamarin.Essentials
{
    public static class Vibration
    {
        public static void Vibrate(TimeSpan duration)
        {
            Console.Out.WriteLine($"[vibrate] {duration.TotalMilliseconds} ms");
        }
    }
}

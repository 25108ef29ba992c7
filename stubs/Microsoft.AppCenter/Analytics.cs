// Stand-in for Microsoft.AppCenter.Analytics (not served here): events are written to the log, nothing is sent.
using System;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name)
        {
            Console.Error.WriteLine($"[analytics] {name}");
        }
    }
}

// Stand-in for Microsoft.AppCenter (not served here): telemetry start; nothing is sent, the start is written to the log.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Console.Error.WriteLine($"[appcenter] start {string.Join(", ", services.Select(s => s.Name))}");
        }
    }
}

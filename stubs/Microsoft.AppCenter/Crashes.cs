// Stand-in for Microsoft.AppCenter.Crashes (not served here): errors are written to the log, nothing is sent; no last session was recorded here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var props = properties == null ? "" : " " + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
            Console.Error.WriteLine($"[crashes] {exception.GetType().FullName}: {exception.Message}{props}".ReplaceLineEndings(" "));
        }

        public static Task<bool> HasCrashedInLastSessionAsync()
        {
            return Task.FromResult(false);
        }

        public static Task<bool> HasReceivedMemoryWarningInLastSessionAsync()
        {
            return Task.FromResult(false);
        }

        public static Task<ErrorReport> GetLastSessionCrashReportAsync()
        {
            return Task.FromResult<ErrorReport>(null);
        }
    }
}

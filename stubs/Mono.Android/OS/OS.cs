// Stand-in for Android.OS: bundles, background tasks and the build of the stand-in device.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Host;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void PutString(string key, string value) => values[key] = value;

        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;
    }

    /// <summary>RunInBackground on a pool thread, then OnPostExecute with its result on the main loop.</summary>
    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        protected abstract TResult RunInBackground(params TParams[] @params);

        protected virtual void OnPostExecute(TResult result)
        {
        }

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            // Each call starts at once on the thread pool, so several tasks may overlap, unlike
            // Android's execute, which runs them one at a time.
            Task.Run(() => RunInBackground(@params)).ContinueWith(t => MainLoop.Post(() => OnPostExecute(t.Result)));
            return this;
        }
    }

    public static class Build
    {
        public static string Board => "standin";
        public static string Brand => "standin";
        public static string Device => "standin";
        public static string Display => "standin-1";
        public static string Host => "localhost";
        public static string Id => "standin-1";
        public static string Manufacturer => "standin";
        public static string Model => "Stand-in phone";
        public static string Product => "standin";
        public static string Tags => "release-keys";
        public static string Type => "user";
        public static string User => "standin";

        public static class VERSION
        {
            /// <summary>
            /// Always reports Q (API 29), whereas Android reports the running device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public enum BuildVersionCodes
    {
        O = 26,
        Q = 29
    }
}

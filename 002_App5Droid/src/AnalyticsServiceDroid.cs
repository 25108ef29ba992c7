/*
 * Sends analytics events to Firebase Analytics for the shared IAnalyticsService. Parameters travel
 * in an Android Bundle under the fixed keys item_id and item_name. The single-parameter overload
 * uses the analytics instance held by MainActivity. The dictionary overload fetches an instance
 * from the Forms context on each call.
 */
using App5.Code;
using Firebase.Analytics;
using Android.OS;
using Xamarin.Forms;
using System.Collections.Generic;

[assembly: Dependency(typeof(App5.Droid.AnalyticsServiceDroid))]
namespace App5.Droid
{
    public class AnalyticsServiceDroid : IAnalyticsService
    {
        public void LogEvent(string eventId)
        {
            // Delegates with a null dictionary, which logs the event with no bundle.
            LogEvent(eventId, null);
        }
        public void LogEvent(string eventId, string paramName, string value)
        {
            try
            {
                // Both checks make calls that arrive before MainActivity has set up analytics do
                // nothing.
                if (MainActivity.Instance != null && MainActivity.Instance.CurrentFirebaseAnalytics != null)
                {
                    using (var bundle = new Bundle())
                    {
                        bundle.PutString("item_id", paramName);
                        bundle.PutString("item_name", value);
                        MainActivity.Instance.CurrentFirebaseAnalytics.LogEvent(eventId, bundle);
                    }
                }

            }
            catch (System.Exception e)
            {
            }
        }
        public void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            var CurrentFirebaseAnalytics = FirebaseAnalytics.GetInstance(Forms.Context);
            // A null dictionary logs the bare event name; an empty one logs an empty bundle.
            if (parameters == null)
            {
                CurrentFirebaseAnalytics.LogEvent(eventId, null);
                return;
            }

            var bundle = new Bundle();
            foreach (var param in parameters)
            {
                bundle.PutString("item_id", param.Key);
                bundle.PutString("item_name", param.Value);
            }

            CurrentFirebaseAnalytics.LogEvent(eventId, bundle);
        }
    }
}

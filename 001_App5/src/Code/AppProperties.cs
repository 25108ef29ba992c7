using Xamarin.Forms;

namespace App5.Code
{
    /// <summary>
    /// The app's stored properties (Application.Properties) by key.
    /// </summary>
    public static class AppProperties
    {
        public static void UpdateAppProperty(string key, object value)
        {
            Application.Current.Properties[key] = value;
        }

        /// <summary>
        /// Null when the key was never stored.
        /// </summary>
        public static object GetAppProperty(string key)
        {
            return Application.Current.Properties.TryGetValue(key, out var value) ? value : null;
        }
    }
}

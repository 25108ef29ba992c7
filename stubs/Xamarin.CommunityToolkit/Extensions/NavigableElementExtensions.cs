// Stand-in for Xamarin.CommunityToolkit (not served here): the toast, shown on the host's screen while its time lasts.
using Android.Host;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigableElementExtensions
    {
        /// <summary>
        /// Shows the message; the task ends when the toast's time is up.
        /// </summary>
        public static async Task DisplayToastAsync(this VisualElement element, string message, int durationMilliseconds = 3000)
        {
            Phone.Toasts.Add(message);
            await Task.Delay(durationMilliseconds);
            Phone.Toasts.Remove(message);
        }
    }
}

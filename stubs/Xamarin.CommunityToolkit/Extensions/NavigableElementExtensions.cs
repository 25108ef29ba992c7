// Stand-in for Xamarin.CommunityToolkit (not served here): the toast, shown on the host's screen (standard output).
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigableElementExtensions
    {
        /// <summary>
        /// Shows the message; the task ends when the toast's time is up.
        /// </summary>
        public static Task DisplayToastAsync(this VisualElement element, string message, int durationMilliseconds = 3000)
        {
            Console.WriteLine("[toast] " + message);
            return Task.Delay(durationMilliseconds);
        }
    }
}

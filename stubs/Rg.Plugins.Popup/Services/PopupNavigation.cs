// Stand-in for Rg.Plugins.Popup (not served here): the stack of popups shown above the current page.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation : IPopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigation();

        internal readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => stack;

        /// <summary>
        /// Shows the page on top; it joins the application so its resources and styles resolve.
        /// </summary>
        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            page.Parent = Application.Current;
            stack.Add(page);
            page.SendAppearing();
        }

        /// <summary>
        /// Closes the top popup; an empty stack gives a faulted task.
        /// </summary>
        public async Task PopAsync(bool animate = true)
        {
            PopupPage page = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            page.SendDisappearing();
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
            {
                await PopAsync(animate);
            }
        }
    }
}

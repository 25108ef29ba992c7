using System.Threading.Tasks;
using Xamarin.Forms;

namespace App5.Views
{
    /// <summary>
    /// The entry and exit animations of the sign-in pages. Their views start hidden (Opacity 0)
    /// and shifted (TranslationX/Y), as their layouts set them.
    /// </summary>
    public static class ViewAnimations
    {
        /// <summary>
        /// Fades the view in while it slides back to its place.
        /// </summary>
        public static Task FadeAnimY(View view)
        {
            return Task.WhenAll(view.FadeTo(1, 500), view.TranslateTo(0, 0, 500, Easing.CubicOut));
        }

        /// <summary>
        /// Fades the view out while it slides x, y away.
        /// </summary>
        public static Task FadeAwayAnim(View view, int x, int y)
        {
            return Task.WhenAll(view.FadeTo(0, 250), view.TranslateTo(x, y, 250, Easing.CubicIn));
        }
    }
}

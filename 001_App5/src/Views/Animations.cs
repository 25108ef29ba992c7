using Xamarin.Forms;

namespace App5.Views
{
    public static class Animations
    {
        /// <summary>
        /// Shows the layout and brings its three views in one after the other, each fading in as
        /// it slides back to its place.
        /// </summary>
        public static async void Transform2(View layout, View first, View second, View third)
        {
            layout.IsVisible = true;
            await ViewAnimations.FadeAnimY(first);
            await ViewAnimations.FadeAnimY(second);
            await ViewAnimations.FadeAnimY(third);
        }
    }
}

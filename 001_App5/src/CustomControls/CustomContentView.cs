/*
 * Derives from ContentView and adds nothing, so it keeps all base-view behavior.
 */
using Xamarin.Forms;

namespace App5.CustomControls
{
    public class CustomContentView : ContentView
    {
        public CustomContentView()
        {
        }
    }
}

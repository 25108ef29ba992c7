/*
 * StackLayout that stores StartColor and EndColor as plain auto-properties, with no change
 * notification.
 */
using Xamarin.Forms;

namespace App5.CustomControls
{
    public class GradientColorStack : StackLayout
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }

        public GradientColorStack()
        {
        }
    }
}

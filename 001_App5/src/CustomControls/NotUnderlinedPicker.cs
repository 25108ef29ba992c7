/*
 * Picker subclass with an empty constructor, differing from Picker only by type.
 */
using Xamarin.Forms;

namespace App5.CustomControls
{
    public class NotUnderlinedPicker :Picker
    {
        public NotUnderlinedPicker()
        {

        }
    }
}

/*
 * Editor subclass with an empty constructor, differing from Editor only by type.
 */
using Xamarin.Forms;

namespace App5.CustomControls
{
    public class UnderlinedEditor :Editor
    {
        public UnderlinedEditor()
        {
           
        }

    }
}

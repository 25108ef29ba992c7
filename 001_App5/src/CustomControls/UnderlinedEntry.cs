/*
 * Entry subclass with an empty constructor, differing from Entry only by type.
 */
using Xamarin.Forms;

namespace App5.CustomControls
{
    public class UnderlinedEntry: Entry
    {
       
        public UnderlinedEntry()
        {
            
        }
    }
}

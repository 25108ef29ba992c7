/*
 * Declares four Editor subclasses with empty constructors. They differ only by type name, so other
 * code can tell them apart by type.
 */
using Xamarin.Forms;

namespace App5.CustomControls
{
    public class NotUnderlinedEditor : Editor
    {
        public NotUnderlinedEditor()
        {

        }

    }

    public class PostNotUnderlinedEditor : Editor
    {
        public PostNotUnderlinedEditor()
        {

        }

    }

    public class HomePageEditor : Editor
    {
        public HomePageEditor()
        {

        }

    }

    public class ChatNotUnderlinedEditor : Editor
    {
        public ChatNotUnderlinedEditor()
        {

        }

    }
}

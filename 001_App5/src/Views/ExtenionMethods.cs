using System.Reflection;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace App5.Views
{
    public static class ExtenionMethods
    {
        public static void Invalidate(this Editor view)
        {
            if (view == null)
                return;
            // Forces the editor to re-measure through its non-public InvalidateMeasure. A null
            // view is ignored.
            typeof(Editor).GetMethod("InvalidateMeasure", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, null);
        }

        /// <summary>
        /// The emojis of the text that take two UTF-16 units (the pictographs from U+1F000 on):
        /// "😀😀" has 2, "❤" has none.
        /// </summary>
        public static int GetNumberOfEmojis(this string text)
        {
            int count = 0;
            for (int i = 0; i < text.Length - 1; i++)
            {
                if (char.IsSurrogatePair(text[i], text[i + 1]) && char.ConvertToUtf32(text[i], text[i + 1]) >= 0x1F000)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// True when the text is just a heart (U+2764, with or without the emoji variation sign).
        /// </summary>
        public static bool IsHeart(this string text)
        {
            return text.Trim().TrimEnd('\uFE0F') == "\u2764";
        }
    }
}

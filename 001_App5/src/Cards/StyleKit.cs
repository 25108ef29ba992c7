/*
 * Holds shared static colour and image values that card views read, such as IconLabelView's
 * caption colour.
 */
using Xamarin.Forms;

namespace Cards
{
    /// <summary>
    /// The cards' colours and icons.
    /// </summary>
    public static class StyleKit
    {
        public static readonly Color LightTextColor = Color.Gray;

        /// <summary>
        /// Image sources made from bundled file names through the implicit string conversion.
        /// </summary>
        public static class Icons
        {
            public static readonly ImageSource SmallClock = "small_clock.png";
            public static readonly ImageSource Shadow0240 = "shadow0240.png";
        }
    }
}

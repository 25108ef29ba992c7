using Xamarin.Forms;

namespace App5.CustomControls
{
    /// <summary>
    /// A label that the platform renderer underlines when IsUnderlined is set.
    /// </summary>
    public class UnderlinedLabel : Label
    {
        public bool IsUnderlined { get; set; }
    }
}

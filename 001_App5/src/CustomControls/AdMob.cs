using Xamarin.Forms;

namespace App5.CustomControls
{
    /// <summary>
    /// A smart banner ad; the platform renderer fills it.
    /// </summary>
    public class AdMob : View
    {
    }
}

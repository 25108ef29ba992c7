using Xamarin.Forms;

namespace App5.CustomControls
{
    /// <summary>
    /// A banner ad; the platform renderer fills it.
    /// </summary>
    public class AdMobView : View
    {
    }
}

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
    }
}

using Android.App;
using Xamarin.Forms;

[assembly: Dependency(typeof(App5.Droid.Zakoncz_Android))]
namespace App5.Droid
{
    /// <summary>
    /// Closes the app for the shared code's Zakoncz callers: finishes the Forms activity.
    /// </summary>
    public class Zakoncz_Android : Zakoncz
    {
        public void zakoncz()
        {
            ((Activity)Forms.Context).Finish();
        }
    }
}

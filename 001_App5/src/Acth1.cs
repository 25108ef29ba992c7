using Android.App;
using Android.Content;
using Android.OS;

namespace App5
{
    /// <summary>
    /// The child-health app's first screen: starts the reminders service, then opens the stored
    /// parent's children list, or the registration when no parent is stored yet.
    /// </summary>
    [Activity(Label = "", MainLauncher = true)]
    public class Acth1 : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartService(new Intent(this, typeof(serveBrodcast11)));
            string user_id = GetSharedPreferences("mycontact", FileCreationMode.Private).GetString("idUser", null);
            Intent next = new Intent(this, user_id == null ? typeof(Acsec2) : typeof(Acth6));
            next.PutExtra("maincs", user_id);
            StartActivity(next);
            Finish();
        }
    }
}

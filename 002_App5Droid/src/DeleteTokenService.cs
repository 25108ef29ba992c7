/*
 * Intent service that deletes this app instance's Firebase ID and then requests a fresh token, all
 * on the service's worker thread.
 */
using Android.Views;
using Android.Widget;
using Android.OS;
using App5.Droid;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
namespace App5.Droid
{
    public class DeleteTokenService : IntentService
    {
        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                Firebase.Iid.FirebaseInstanceId.Instance.DeleteInstanceId();
                // We need to also create a new InstanceID token.
                Firebase.Iid.FirebaseInstanceId.Instance.GetToken("YOUR_FIREBASE_PROJECT_ID", "GCM");

            }
            catch (System.IO.IOException) { }


        }

    }
}

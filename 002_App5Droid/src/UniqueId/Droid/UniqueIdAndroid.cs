/*
 * Derives a device identifier, as a UUID string, from the lengths of the Android Build fields.
 * Only each field's length modulo 10 counts, so devices whose fields have the same last length
 * digits get the same identifier. If any step throws, the result is an empty string.
 */
using System;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Telephony;

[assembly: Xamarin.Forms.Dependency(typeof(UniqueId.Droid.UniqueIdAndroid))]
namespace UniqueId.Droid
{
    public class UniqueIdAndroid : App5.Services.IDevice
    {
        public string GetIdentifier()
        {
            try
            {
                // Because % binds tighter than +, each field adds one digit to the fixed prefix.
                // For example, a Board of length 7 and a Brand of length 6 continue the string
                // with "76". The hash of that string and the hash of the constant are each widened
                // from 32-bit int, becoming the UUID's high and low 64 bits.
                return new Java.Util.UUID((("35" +
                        Build.Board.Length % 10).ToString() +
                        Build.Brand.Length % 10 +
                        Build.Device.Length % 10 +
                        Build.Display.Length % 10 +
                        Build.Host.Length % 10 +
                        Build.Id.Length % 10 +
                        Build.Manufacturer.Length % 10 +
                        Build.Model.Length % 10 +
                        Build.Product.Length % 10 +
                        Build.Tags.Length % 10 +
                        Build.Type.Length % 10 +
                        Build.User.Length % 10).GetHashCode(), "Lanbera".GetHashCode()).ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}

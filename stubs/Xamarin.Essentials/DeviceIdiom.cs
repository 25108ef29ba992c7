// Stand-in for Xamarin.Essentials (not usable here): the form factor of the device.
namespace Xamarin.Essentials
{
    public enum DeviceIdiom
    {
        Phone
    }
}

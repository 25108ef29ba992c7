// Stand-in for Xamarin.Essentials (not usable here): the platform of the device.
namespace Xamarin.Essentials
{
    public enum DevicePlatform
    {
        Android
    }
}

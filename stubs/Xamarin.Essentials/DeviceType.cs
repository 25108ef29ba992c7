// Stand-in for Xamarin.Essentials (not usable here): the kind of device.
namespace Xamarin.Essentials
{
    public enum DeviceType
    {
        Physical
    }
}

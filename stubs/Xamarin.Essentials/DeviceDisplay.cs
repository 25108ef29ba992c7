// Stand-in for Xamarin.Essentials (not usable here): the main display, read from the host's Xamarin.Forms Device.Info.
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo
        {
            get
            {
                var size = Device.Info.PixelScreenSize;
                return new DisplayInfo(size.Width, size.Height);
            }
        }
    }
}

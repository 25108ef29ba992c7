// Stand-in for Xamarin.Essentials (not usable here): device details, answered from this machine, which stands in for an Android phone.
using System;
using System.Runtime.InteropServices;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DeviceType DeviceType => DeviceType.Physical;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;

        public static DevicePlatform Platform => DevicePlatform.Android;

        public static string Manufacturer => RuntimeInformation.OSDescription;

        public static string Model => RuntimeInformation.OSArchitecture.ToString();

        public static string Name => Environment.MachineName;

        public static Version Version => Environment.OSVersion.Version;

        public static string VersionString => Environment.OSVersion.Version.ToString();
    }
}

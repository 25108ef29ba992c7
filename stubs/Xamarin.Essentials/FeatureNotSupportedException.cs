// Stand-in for Xamarin.Essentials (not usable here): thrown where a device feature is missing.
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}

// Stand-in for Plugin.Connectivity (not served here): the network state, read from this machine's network interfaces.
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public class CrossConnectivity : IConnectivity
    {
        public static IConnectivity Current { get; } = new CrossConnectivity();

        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
    }
}

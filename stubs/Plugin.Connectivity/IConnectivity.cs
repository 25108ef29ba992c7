// Stand-in for Plugin.Connectivity (not served here): the network state.
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

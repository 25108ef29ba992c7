// Stand-in for ModernHttpClient (not served here): the native HTTP handler is .NET's own HttpClientHandler here.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}

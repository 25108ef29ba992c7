// Stand-in for the classic ASP.NET SignalR 2 server (not served here): one client connection and the messages waiting for its next poll.
using System.Threading.Channels;

namespace Server.SignalR
{
    public class ClassicConnection
    {
        public ClassicConnection(string userId)
        {
            UserId = userId;
        }

        public string UserId { get; }

        public Channel<object> Messages { get; } = Channel.CreateUnbounded<object>();

        public int MessageId { get; set; }
    }
}

// Stand-in for the classic ASP.NET SignalR 2 server (not served here): the chat hub's connections and the push of (username, message) to one user or to all.
using System;
using System.Collections.Concurrent;

namespace Server.SignalR
{
    public static class ClassicHub
    {
        private const string Name = "ChatHub";

        internal static ConcurrentDictionary<string, ClassicConnection> Connections { get; } = new ConcurrentDictionary<string, ClassicConnection>();

        public static void SendToUser(string userId, string username, string message)
        {
            foreach (var connection in Connections.Values)
            {
                if (string.Equals(connection.UserId, userId, StringComparison.OrdinalIgnoreCase))
                    Push(connection, username, message);
            }
        }

        public static void SendToAll(string username, string message)
        {
            foreach (var connection in Connections.Values)
                Push(connection, username, message);
        }

        private static void Push(ClassicConnection connection, string username, string message)
        {
            connection.Messages.Writer.TryWrite(new { H = Name, M = "MessageReceived", A = new[] { username, message } });
        }
    }
}

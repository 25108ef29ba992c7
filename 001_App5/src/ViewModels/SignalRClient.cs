using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Transports;
using ViewModelOperations;

namespace App5.ViewModels
{
    /// <summary>
    /// The app's connection to the chat hub: the server pushes (username, message) pairs
    /// ("7", "2", "Messages", "Typing1", "Typing0", "Feedback") to the signed-in user.
    /// </summary>
    public class SignalRClient
    {
        public delegate void MessageReceived(string username, string message);

        public event MessageReceived OnMessageReceived;

        private readonly string _url;
        private HubConnection _connection;

        public SignalRClient(string url)
        {
            _url = ServerAddress.Resolve(url);
        }

        public bool IsConnectedOrConnecting
        {
            get { return _connection != null && _connection.State != ConnectionState.Disconnected; }
        }

        /// <summary>
        /// Connects as the current user; returns at once, the connection opens in the background.
        /// </summary>
        public void Start()
        {
            if (IsConnectedOrConnecting)
                return;
            _connection = new HubConnection(_url, new Dictionary<string, string> { { "userId", App.CurrentUserId } }, false);
            var hub = _connection.CreateHubProxy("ChatHub");
            hub.On<string, string>("MessageReceived", (username, message) => OnMessageReceived?.Invoke(username, message));
            _connection.Start(new LongPollingTransport());
        }

        /// <summary>
        /// Drops the connection; it is stopped in the background, so the caller is not held.
        /// </summary>
        public void CloseConnection()
        {
            var connection = _connection;
            _connection = null;
            if (connection != null)
                Task.Run(() => connection.Stop());
        }
    }
}

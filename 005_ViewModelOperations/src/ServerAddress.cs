using System;

namespace ViewModelOperations
{
    /// <summary>
    /// Where APP5_SERVER_URL is set, a server address takes its scheme, host and port from it and
    /// keeps its own path; unset, the address stands as it is.
    /// </summary>
    public static class ServerAddress
    {
        public static string Resolve(string url)
        {
            var setting = Environment.GetEnvironmentVariable("APP5_SERVER_URL");
            if (string.IsNullOrEmpty(setting))
                return url;
            var server = new Uri(setting);
            var address = new UriBuilder(url) { Scheme = server.Scheme, Host = server.Host, Port = server.Port };
            return address.Uri.ToString();
        }
    }
}

using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace App5.Tests
{
    /// <summary>
    /// stubs/Server, started once in this process on a free loopback port; APP5_SERVER_URL points
    /// the app at it. Each test starts the app with a new data folder (a new device).
    /// </summary>
    static class TestServer
    {
        static readonly Lazy<string> url = new Lazy<string>(() =>
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var address = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
            probe.Stop();
            var entry = typeof(Server.Store).Assembly.EntryPoint;
            new Thread(() => entry.Invoke(null, new object[] { new[] { "--urls", address } })) { IsBackground = true }.Start();
            using (var client = new HttpClient())
            {
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        client.GetAsync(address + "/users/TestConnection").Result.EnsureSuccessStatusCode();
                        break;
                    }
                    catch (Exception) when (i < 99)
                    {
                        Thread.Sleep(100);
                    }
                }
            }
            return address;
        });

        /// <summary>Points the app at the server and gives it a new, empty data folder.</summary>
        public static string NewDevice()
        {
            // The whole suite shares one process with the server: a second of quiet, not the host's 300 ms, tells that the app is done.
            AndroidHost.Host.Quiet = TimeSpan.FromSeconds(1);
            Environment.SetEnvironmentVariable("APP5_SERVER_URL", url.Value);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            return url.Value;
        }

        public static string Get(string path)
        {
            using (var client = new HttpClient())
                return client.GetStringAsync(url.Value + "/" + path).Result;
        }

        public static string Post(string path, object body)
        {
            using (var client = new HttpClient())
                return client.PostAsync(url.Value + "/" + path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }

        public static string IdOf(string name) =>
            Newtonsoft.Json.Linq.JObject.Parse(Post("users/Login", new { username = name, password = "secret1" }))["UserId"].ToString();

        /// <summary>A second user, over the REST API: registers and, when text is given, posts it.</summary>
        public static string NewUser(string text = null, string moodId = null, string topicId = null)
        {
            var name = Session.NewName();
            Post("users/Register", new { Name = name, Password = "secret1", Email = name + "@example.com" });
            if (text != null)
                Post("Posts/SubmitPost", new { Name = name, Content = "&" + text, MoodId = moodId, TopicId = topicId });
            return name;
        }
    }
}

/*
 * Tests RestClient<T> against an HttpListener inside the test process, not the shared stub server.
 * The constructor has the OS choose a free loopback port, starts the listener there, and points
 * APP5_SERVER_URL at it; Dispose clears the variable and closes the listener. Each test starts
 * Answer before calling the client. Answer awaits the next request, records it and replies, and
 * the test awaits that task before checking the recorded lines. Parallel test runs are switched
 * off for the assembly, which matters because every test sets the process-wide APP5_SERVER_URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SharedModel;
using ViewModelOperations;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App5.Tests
{
    public class RestClientTests : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<string> requests = new List<string>();

        public RestClientTests()
        {
            // Port 0 lets the OS pick a free port; the probe is stopped again so HttpListener can
            // bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Environment.SetEnvironmentVariable("APP5_SERVER_URL", $"http://127.0.0.1:{port}");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("APP5_SERVER_URL", null);
            listener.Close();
        }

        /// <summary>Answers the next request with the given status and body; records method, path and body.</summary>
        async Task Answer(int status, string body)
        {
            // Each request is recorded as "METHOD path body", trimmed, so a GET with no body
            // becomes "GET /api/users/one" with no trailing space.
            var context = await listener.GetContextAsync();
            using (var reader = new StreamReader(context.Request.InputStream))
                requests.Add($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {await reader.ReadToEndAsync()}".Trim());
            context.Response.StatusCode = status;
            var bytes = Encoding.UTF8.GetBytes(body);
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        [Fact]
        public async Task GetsOneItemAndAListFromTheConfiguredServer()
        {
            var client = new RestClient<SimpleUser>();
            var id = Guid.NewGuid();
            // The answer task is started before the request is sent and finishes only after the
            // response is closed.
            var server = Answer(200, $"{{\"ID\":\"{id}\",\"Name\":\"ann\"}}");
            var user = await client.GetSingleItemRequest("api/users/one");
            await server;
            Assert.Equal(id, user.ID);
            Assert.Equal("ann", user.Name);

            server = Answer(200, "[{\"Name\":\"ann\"},{\"Name\":\"bob\"}]");
            var users = await client.GetMultipleItemsRequest("api/users");
            await server;
            Assert.Equal(new[] { "ann", "bob" }, users.ConvertAll(u => u.Name));
            // The requests list keeps arrival order: the single-item GET is first, then the list
            // GET.
            Assert.Equal(new[] { "GET /api/users/one", "GET /api/users" }, requests);
        }

        [Fact]
        public async Task PostsTheItemAsJsonAndReadsTheAnswer()
        {
            var client = new RestClient<SimpleUser>();
            var server = Answer(200, "{\"Name\":\"stored\"}");
            var answer = await client.PostRequestWithSingleResponse("api/users", new SimpleUser { Name = "new" });
            await server;
            Assert.Equal("stored", answer.Name);
            // A body beginning with "{" shows the item was sent as a JSON object.
            Assert.StartsWith("POST /api/users {", requests[0]);
            Assert.Contains("\"Name\":\"new\"", requests[0]);
        }

        [Fact]
        public async Task ANonSuccessStatusThrowsBeforeTheBodyIsRead()
        {
            var client = new RestClient<SimpleUser>();
            var server = Answer(500, "not json at all");
            // The 500 reply carries a body that isn't JSON, so an HttpRequestException rather than
            // a parse error shows the status is checked first.
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetSingleItemRequest("api/users/one"));
            // Awaiting the answer makes sure the exchange has finished before Dispose closes the
            // listener.
            await server;
        }
    }
}

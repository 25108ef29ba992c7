// Stand-in for the classic ASP.NET SignalR 2 server (not served here): the long-polling endpoints that Microsoft.AspNet.SignalR.Client 2.4.2 calls.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Hosting;

namespace Server.SignalR
{
    /// <summary>
    /// Serves the long-polling transport of a classic SignalR 2 client. Negotiate hands out fresh
    /// random ids and turns WebSockets off. Connect and each poll find or create, in ClassicHub,
    /// the connection of the query's token. A poll waits up to 30 seconds, or until the request or
    /// the app stops, then returns every queued message. Abort removes the connection and closes
    /// its queue.
    /// </summary>
    public static class ClassicSignalREndpoints
    {
        private static readonly TimeSpan PollTimeout = TimeSpan.FromSeconds(30);

        public static IEndpointRouteBuilder MapClassicSignalR(this IEndpointRouteBuilder app, string path)
        {
            app.MapGet(path + "/negotiate", (HttpContext context) => Json(new
            {
                ConnectionId = Guid.NewGuid().ToString(),
                ConnectionToken = Guid.NewGuid().ToString(),
                ProtocolVersion = context.Request.Query["clientProtocol"].ToString(),
                TryWebSockets = false,
                KeepAliveTimeout = (double?)null,
                DisconnectTimeout = 30.0,
                TransportConnectTimeout = 5.0,
                LongPollDelay = 0.0
            }));
            app.MapPost(path + "/connect", (HttpContext context) =>
            {
                Join(context);
                return Json(new { C = "0", S = 1, M = new object[0] });
            });
            app.MapGet(path + "/start", () => Json(new { Response = "started" }));
            app.MapPost(path + "/poll", Poll);
            app.MapPost(path + "/reconnect", Poll);
            app.MapPost(path + "/abort", (HttpContext context) =>
            {
                if (ClassicHub.Connections.TryRemove(context.Request.Query["connectionToken"].ToString(), out var connection))
                    connection.Messages.Writer.TryComplete();
                return Results.Ok();
            });
            return app;
        }

        /// <summary>
        /// Holds the poll until a message waits for the connection (or the poll times out) and answers with all waiting ones.
        /// </summary>
        private static async Task<IResult> Poll(HttpContext context, IHostApplicationLifetime lifetime)
        {
            var connection = Join(context);
            using (var wait = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted, lifetime.ApplicationStopping))
            {
                wait.CancelAfter(PollTimeout);
                try
                {
                    await connection.Messages.Reader.WaitToReadAsync(wait.Token);
                }
                catch (OperationCanceledException)
                {
                }
            }
            var messages = new List<object>();
            while (connection.Messages.Reader.TryRead(out var message))
                messages.Add(message);
            connection.MessageId += messages.Count;
            return Json(new { C = connection.MessageId.ToString(), M = messages });
        }

        /// <summary>
        /// The connection of the request's token; the user it is for comes with each request's query string.
        /// </summary>
        private static ClassicConnection Join(HttpContext context)
        {
            var query = context.Request.Query;
            return ClassicHub.Connections.GetOrAdd(query["connectionToken"].ToString(), token => new ClassicConnection(query["userId"].ToString()));
        }

        private static IResult Json(object value)
        {
            return Results.Text(JsonSerializer.Serialize(value), "application/json");
        }
    }
}

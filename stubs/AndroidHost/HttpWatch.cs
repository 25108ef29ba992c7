// The host waits for the app's HTTP replies: the main loop is not quiet while a request is out (SignalR's long poll aside), as a user waits for a page to load.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using Android.Host;

namespace AndroidHost
{
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int active;
        static long lastDone;

        public static void Start()
        {
            DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
            MainLoop.Busy = () => Volatile.Read(ref active) > 0 || Environment.TickCount64 - Interlocked.Read(ref lastDone) < 100;
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut"));
            }
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            var request = e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value) as HttpRequestMessage;
            if (request?.RequestUri?.AbsolutePath.Contains("/signalr") != false)
            {
                return;
            }
            if (e.Key.EndsWith(".Start"))
            {
                Interlocked.Increment(ref active);
            }
            else if (e.Key.EndsWith(".Stop"))
            {
                Interlocked.Exchange(ref lastDone, Environment.TickCount64);
                Interlocked.Decrement(ref active);
            }
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }
    }
}

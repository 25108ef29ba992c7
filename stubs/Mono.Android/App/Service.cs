// Stand-in for Android.App services: started in process; an IntentService handles its intents one by one on a worker.
using System;
using System.Threading.Tasks;
using Android.Content;

namespace Android.App
{
    public abstract class Service : Context
    {
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
    }

    public abstract class IntentService : Service
    {
        Task worker = Task.CompletedTask;

        protected abstract void OnHandleIntent(Intent intent);

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Unlike Android's IntentService, which runs intents on one dedicated thread and stops
            // itself once the queue is empty, here each intent runs as a thread-pool continuation
            // and the service never stops.
            worker = worker.ContinueWith(_ => OnHandleIntent(intent));
            return StartCommandResult.NotSticky;
        }
    }

    public enum StartCommandResult
    {
        Sticky = 1,
        NotSticky = 2
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }
}

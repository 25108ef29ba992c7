// Stand-in for Android's main Looper: one main-thread queue that the host pumps, with delayed posts for timers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.Host
{
    public static class MainLoop
    {
        static readonly List<(long Due, long Seq, Action Action)> queue = new List<(long, long, Action)>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly AutoResetEvent posted = new AutoResetEvent(false);
        static long seq;

        public static int ThreadId { get; private set; } = -1;

        public static bool IsMainThread => Environment.CurrentManagedThreadId == ThreadId;

        /// <summary>True while the app waits for something that will post here (a reply from the network): the loop is not quiet then.</summary>
        public static Func<bool> Busy { get; set; }

        /// <summary>Raised on the main thread each time the queue has run dry.</summary>
        public static event Action Idle;

        /// <summary>Makes the calling thread the main thread, with a SynchronizationContext that posts here.</summary>
        public static void Attach()
        {
            lock (queue)
            {
                queue.Clear();
            }
            Idle = null;
            ThreadId = Environment.CurrentManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(new MainLoopContext());
        }

        public static void Post(Action action, TimeSpan delay = default)
        {
            lock (queue)
            {
                queue.Add((clock.ElapsedMilliseconds + (long)delay.TotalMilliseconds, seq++, action));
            }
            posted.Set();
        }

        static Action Next(out long wait)
        {
            lock (queue)
            {
                int best = -1;
                for (int i = 0; i < queue.Count; i++)
                {
                    if (best < 0 || queue[i].Due < queue[best].Due || queue[i].Due == queue[best].Due && queue[i].Seq < queue[best].Seq)
                    {
                        best = i;
                    }
                }
                wait = best < 0 ? 20 : queue[best].Due - clock.ElapsedMilliseconds;
                if (best < 0 || wait > 0)
                {
                    return null;
                }
                var action = queue[best].Action;
                queue.RemoveAt(best);
                return action;
            }
        }

        /// <summary>Runs what is due until nothing ran for <paramref name="quiet"/>, or <paramref name="max"/> has passed.</summary>
        public static void Pump(TimeSpan quiet, TimeSpan max)
        {
            // Unlike Android's Looper.loop, which keeps running until the looper quits, this pump
            // returns once nothing has run for quiet while Busy is not true, or once max has
            // passed, so the host has to call it again to run later posts.
            long start = clock.ElapsedMilliseconds, lastWork = start;
            bool idleRaised = false;
            while (clock.ElapsedMilliseconds - start < max.TotalMilliseconds)
            {
                var action = Next(out long wait);
                if (action != null)
                {
                    action();
                    lastWork = clock.ElapsedMilliseconds;
                    idleRaised = false;
                }
                else if (!idleRaised)
                {
                    idleRaised = true;
                    Idle?.Invoke();
                }
                else if (clock.ElapsedMilliseconds - lastWork >= quiet.TotalMilliseconds && Busy?.Invoke() != true)
                {
                    return;
                }
                else
                {
                    posted.WaitOne((int)Math.Clamp(wait, 1, 20));
                }
            }
        }

        class MainLoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainLoop.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                MainLoop.Post(() =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

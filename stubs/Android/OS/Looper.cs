// Stand-in for Android.OS.Looper/Handler: one UI thread, a queue of (due time, action) run by the host.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public partial class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();
        public static Looper MainLooper => main;

        readonly object gate = new object();
        readonly List<(DateTime due, long seq, Action action)> queue = new List<(DateTime, long, Action)>();
        long seq;

        /// <summary>Time as the app sees it: real time plus what the host skipped while only delayed posts waited.</summary>
        public static TimeSpan Skew;
        public static DateTime Now => DateTime.UtcNow + Skew;

        public void Post(Action action, long delayMillis = 0)
        {
            lock (gate)
            {
                queue.Add((Now.AddMilliseconds(Math.Max(0, delayMillis)), seq++, action));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Takes the first due action, or null; 'next' tells when the next one falls due.</summary>
        public Action TakeDue(out DateTime? next)
        {
            lock (gate)
            {
                next = null;
                int best = -1;
                for (int i = 0; i < queue.Count; i++)
                {
                    if (best < 0 || queue[i].due < queue[best].due || (queue[i].due == queue[best].due && queue[i].seq < queue[best].seq)) best = i;
                }
                if (best < 0) return null;
                if (queue[best].due <= Now)
                {
                    var a = queue[best].action;
                    queue.RemoveAt(best);
                    return a;
                }
                next = queue[best].due;
                return null;
            }
        }

        public void WaitForPost(int millis)
        {
            lock (gate) Monitor.Wait(gate, millis);
        }

        public void Clear() { lock (gate) queue.Clear(); }
    }

    public partial class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        public Handler(Looper looper) { this.looper = looper ?? Looper.MainLooper; }
        public bool PostDelayed(Action action, long delayMillis) { looper.Post(action, delayMillis); return true; }
    }

    /// <summary>The UI thread's SynchronizationContext: posts go to the main looper, async void handlers are counted.</summary>
    public class UiSynchronizationContext : SynchronizationContext
    {
        public static readonly UiSynchronizationContext Instance = new UiSynchronizationContext();
        int running;
        public int Running => Volatile.Read(ref running);
        public override void Post(SendOrPostCallback d, object state) => Looper.MainLooper.Post(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() => Interlocked.Increment(ref running);
        public override void OperationCompleted() { Interlocked.Decrement(ref running); Looper.MainLooper.Post(() => { }); }
        public override SynchronizationContext CreateCopy() => this;
        /// <summary>A new phone is a new process: no handler of the last one is running.</summary>
        internal void Reset() => Volatile.Write(ref running, 0);
    }

    public static partial class Process
    {
        public static int MyPid() => Environment.ProcessId;
        public static void KillProcess(int pid) => Host.Phone.Current?.KillApp();
    }
}

// Stand-in for Android.OS.Looper/Handler: one UI thread, a queue of (due time, action) run by the host.
using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>The UI thread's SynchronizationContext: posts go to the main looper, async void handlers are counted
    /// by the console command that started them (the command flows with their awaits).</summary>
    public class UiSynchronizationContext : SynchronizationContext
    {
        public static readonly UiSynchronizationContext Instance = new UiSynchronizationContext();
        static readonly AsyncLocal<object> command = new AsyncLocal<object>(Resumed);
        readonly Dictionary<object, int> running = new Dictionary<object, int>();
        readonly HashSet<object> resumed = new HashSet<object>();
        object current;

        /// <summary>The handlers still at work: those of this command, and older ones that went on in it. An older
        /// handler that has not gone on since waits on a task only the person could finish (a dialog's), or on none.</summary>
        public int Running { get { lock (running) return running.Where(r => r.Key == current || resumed.Contains(r.Key)).Sum(r => r.Value); } }

        /// <summary>A console command begins: the handlers it starts are its own.</summary>
        public void BeginCommand()
        {
            lock (running) { current = new object(); resumed.Clear(); }
            command.Value = current;
        }

        /// <summary>An await of an older command's handler went on on the UI thread.</summary>
        static void Resumed(AsyncLocalValueChangedArgs<object> e)
        {
            if (e.ThreadContextChanged && e.CurrentValue != null && Current == Instance) lock (Instance.running) Instance.resumed.Add(e.CurrentValue);
        }

        public override void Post(SendOrPostCallback d, object state) => Looper.MainLooper.Post(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() { lock (running) { var c = command.Value ?? current; running[c] = running.GetValueOrDefault(c) + 1; } }
        public override void OperationCompleted()
        {
            lock (running) { var c = command.Value ?? current; if (running.ContainsKey(c) && --running[c] == 0) running.Remove(c); }
            Looper.MainLooper.Post(() => { });
        }
        public override SynchronizationContext CreateCopy() => this;
        /// <summary>A new phone is a new process: no handler of the last one is running.</summary>
        internal void Reset() { lock (running) { running.Clear(); resumed.Clear(); } }
    }

    public static partial class Process
    {
        public static int MyPid() => Environment.ProcessId;
        public static void KillProcess(int pid) => Host.Phone.Current?.KillApp();
    }
}

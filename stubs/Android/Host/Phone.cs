// Part of the Android stand-in: the phone. It plays the OS (activity stack and lifecycle, the UI
// thread's queue, dialogs, menus, notifications, device settings) and answers the console's commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Host
{
    /// <summary>A view that shows rows (RecyclerView): the console reaches row N through it.</summary>
    public interface IRows
    {
        int RowCount { get; }
        View RowView(int row);
        void ClickRow(int row);
        void LongClickRow(int row);
    }

    public partial class Phone
    {
        public static Phone Current { get; private set; }
        public static string PackageName = "com.peltelin";

        public readonly List<Activity> Stack = new List<Activity>();
        public readonly List<Dialog> Dialogs = new List<Dialog>();
        public readonly List<Android.Widget.PopupMenu> Menus = new List<Android.Widget.PopupMenu>();
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>
        {
            ["phone"] = "+821012345678",
            ["android_id"] = "a1b2c3d4e5f60718",
            ["network"] = "wifi",
            ["wifi_ssid"] = "PelteLin_Home",
            ["battery_optimization_ignored"] = "false",
        };
        readonly StringBuilder output = new StringBuilder();
        public Assembly App { get; }
        public bool Exited { get; private set; }
        /// <summary>How long one command may wait for background work and delayed posts.</summary>
        public TimeSpan Bound = TimeSpan.FromSeconds(30);

        public Phone(Assembly app)
        {
            App = app;
            Current = this;
            Inflater.Load(app);
            Looper.MainLooper.Clear();
            UiSynchronizationContext.Instance.Reset();
            SharedPreferences.ClearAll();
            Looper.Skew = TimeSpan.Zero;
            var manifest = app.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("AndroidManifest.xml"));
            if (manifest != null)
            {
                var doc = System.Xml.Linq.XDocument.Load(app.GetManifestResourceStream(manifest));
                PackageName = (string)doc.Root.Attribute("package") ?? PackageName;
            }
        }

        public Activity Top => Stack.LastOrDefault(a => !a.IsFinishing) ;
        public Dialog TopDialog => Dialogs.LastOrDefault();

        public void Log(string line) { lock (output) output.AppendLine(line); }
        public string TakeOutput() { lock (output) { var s = output.ToString(); output.Clear(); return s; } }

        public IEnumerable<Type> ActivityTypes => App.GetTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract);
        public Type Launcher => ActivityTypes.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        /// <summary>Runs an action on the UI thread as the console's command, lets 'pass' go by, then runs the queue until idle.</summary>
        public void Do(Action action, TimeSpan? pass = null)
        {
            var old = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(UiSynchronizationContext.Instance);
            try
            {
                UiSynchronizationContext.Instance.BeginCommand();
                try { action(); } catch (Exception ex) { Log("오류: " + ex.GetType().Name + ": " + ex.Message); }
                RunUntilIdle(pass ?? TimeSpan.Zero);
            }
            finally { SynchronizationContext.SetSynchronizationContext(old); }
        }

        void RunUntilIdle(TimeSpan pass)
        {
            var started = DateTime.UtcNow + pass;
            var skipped = TimeSpan.Zero;
            var skipBound = TimeSpan.FromSeconds(15);
            int quiet = 0;
            while (true)
            {
                var a = Looper.MainLooper.TakeDue(out var next);
                if (a != null)
                {
                    quiet = 0;
                    try { a(); } catch (Exception ex) { Log("오류: " + ex.GetType().Name + ": " + ex.Message); }
                    continue;
                }
                // `wait N`: the time passes for real, so the app's own timers (Task.Delay) come due too.
                if (DateTime.UtcNow < started) { Looper.MainLooper.WaitForPost(40); continue; }
                if (DateTime.UtcNow - started > Bound) { Log("(시간 초과: 아직 진행 중인 작업이 있습니다)"); return; }
                if (UiSynchronizationContext.Instance.Running > 0)
                {
                    // A handler awaiting the person (an open dialog, menu or scanner) lets the command end once things are quiet.
                    if (next == null && AwaitingPerson && !Busy && ++quiet > 25) return;
                    if (!AwaitingPerson) quiet = 0;
                    Looper.MainLooper.WaitForPost(40);
                    continue;
                }
                if (next != null)
                {
                    var wait = next.Value - Looper.Now;
                    // Android's looper waits the real time for a delayed post, but here a post due
                    // within the command's 15-second allowance is made due at once by moving
                    // Looper.Skew. For example, a post 3 s ahead adds 3 s to Skew (skipped = 3). A
                    // following post 14 s ahead is not skipped, since 3 + 14 > 15; the loop then
                    // goes on to the busy and quiet checks.
                    if (skipped + wait <= skipBound) { if (wait > TimeSpan.Zero) { Looper.Skew += wait; skipped += wait; } continue; }
                }
                // A progress dialog shows work in progress on another thread: wait for it (within the bound).
                if (Busy) { quiet = 0; Looper.MainLooper.WaitForPost(40); continue; }
                if (++quiet > 3) return;
                Looper.MainLooper.WaitForPost(40);
            }
        }

        /// <summary>Parts that wait for the person (a scanner screen) say so here.</summary>
        public static readonly List<Func<bool>> AwaitingInput = new List<Func<bool>>();
        bool Busy => Dialogs.Any(d => d.Buttons.Count == 0 && d.View == null);
        bool AwaitingPerson => Dialogs.Any(d => d.Buttons.Count > 0 || d.View != null) || Menus.Count > 0 || AwaitingInput.Any(f => f());

        // ---- activities ----
        public Activity Start(Type type, Intent intent = null)
        {
            intent ??= new Intent();
            intent.Component = type;
            Activity created = null;
            Do(() => created = StartActivity(null, intent, -1));
            return created;
        }

        public Activity StartActivity(Context from, Intent intent, int requestCode)
        {
            if (intent.Component == null)
            {
                Log("인텐트: " + intent.Action + (intent.Data != null ? " " + intent.Data : ""));
                return null;
            }
            if (!typeof(Activity).IsAssignableFrom(intent.Component)) { Log("서비스 시작: " + intent.Component.Name); return null; }
            var a = (Activity)Activator.CreateInstance(intent.Component);
            a.Intent = intent;
            a.requestCode = requestCode;
            a.caller = from as Activity;
            // As Android, the start is only queued: the activity comes up once the caller's current message has returned.
            launching.Add(a);
            Looper.MainLooper.Post(() => Launch(a));
            return a;
        }

        readonly List<Activity> launching = new List<Activity>();
        /// <summary>The top activity was left stopped because a queued start comes over it.</summary>
        bool topStopped;

        void Launch(Activity a)
        {
            var intent = a.Intent;
            if (!a.IsFinishing && (intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int i = Stack.FindIndex(x => x.GetType() == intent.Component);
                if (i >= 0) foreach (var x in Stack.Skip(i).Reverse().ToList()) Finish(x);
            }
            if (!a.IsFinishing && (intent.Flags & ActivityFlags.ClearTask) != 0) foreach (var x in Stack.AsEnumerable().Reverse().ToList()) Finish(x);
            launching.Remove(a);
            var below = Top;
            bool shown = !topStopped;
            if (a.IsFinishing)
            {
                if (!shown && launching.Count == 0) { topStopped = false; below?.DoRestart(); below?.DoStart(); below?.DoResume(); }
                return;
            }
            topStopped = false;
            foreach (var h in Starting) h(a);
            Log("화면 열림: " + intent.Component.Name + Extras(intent));
            if (shown) below?.DoPause();
            Stack.Add(a);
            a.DoCreate(null);
            if (!a.IsFinishing) { a.DoStart(); if (!a.IsFinishing) a.DoResume(); }
            if (shown && (!a.IsFinishing || topStopped)) below?.DoStop();
        }

        static string Extras(Intent i)
        {
            if (i.Extras == null || i.Extras.IsEmpty) return "";
            return " (" + string.Join(", ", i.Extras.KeySet().Select(k => k + "=" + i.Extras.Get(k))) + ")";
        }

        public void Finish(Activity a)
        {
            if (a.IsFinishing) return;
            a.IsFinishing = true;
            bool wasTop = Stack.LastOrDefault() == a;
            if (!Stack.Contains(a)) return;
            Log("화면 닫힘: " + a.GetType().Name);
            foreach (var d in Dialogs.Where(d => d.Context == a).ToList()) Dialogs.Remove(d);
            foreach (var m in Menus.Where(m => m.Context == a).ToList()) Menus.Remove(m);
            if (wasTop && !topStopped) a.DoPause();
            Stack.Remove(a);
            if (wasTop)
            {
                var below = Top;
                // A queued start comes over the one below: it stays stopped.
                topStopped = below != null && launching.Count > 0;
                if (below != null)
                {
                    // The result arrives before onRestart and onStart here, whereas Android
                    // delivers onActivityResult just before onResume, after the activity has
                    // restarted.
                    if (a.requestCode >= 0 && a.caller == below) below.DoActivityResult(a.requestCode, a.resultCode, a.resultData);
                    if (!topStopped) { below.DoRestart(); below.DoStart(); below.DoResume(); }
                }
            }
            a.DoStop();
            a.DoDestroy();
            a.IsDestroyed = true;
            foreach (var h in Finished) h(a);
            if (Stack.Count == 0 && launching.Count == 0) { Log("(앱이 종료되었습니다)"); Exited = true; }
        }

        public void FinishAll() { foreach (var x in Stack.AsEnumerable().Reverse().ToList()) Finish(x); }
        public void KillApp()
        {
            Log("(앱 프로세스 종료)");
            // The starts it had queued die with it.
            foreach (var x in launching) x.IsFinishing = true;
            launching.Clear();
            FinishAll();
            Exited = true;
        }

        public void Back()
        {
            // The menu is only dropped from the list, with no dismiss step, whereas Android
            // dismisses a popup menu on Back and calls its dismiss listener.
            if (Menus.Count > 0) { var m = Menus.Last(); Menus.Remove(m); return; }
            // Android ignores Back on a dialog that cannot be cancelled; here the console also
            // logs a line saying so.
            if (Dialogs.Count > 0) { var d = Dialogs.Last(); if (d.Cancelable) d.Cancel(); else Log("(닫을 수 없는 창)"); return; }
            Top?.OnBackPressed();
        }

        public string ResourceString(int id) => Inflater.StringById(id);

        // ---- dialogs, menus ----
        public void ShowDialog(Dialog d) { if (!Dialogs.Contains(d)) Dialogs.Add(d); }
        public void CloseDialog(Dialog d) => Dialogs.Remove(d);
        public void ShowMenu(Android.Widget.PopupMenu m) { if (!Menus.Contains(m)) Menus.Add(m); }
        public void CloseMenu(Android.Widget.PopupMenu m) => Menus.Remove(m);

        // ---- system services ----
        public Java.Lang.Object SystemService(string name) => SystemServices.Get(this, name);
    }

    /// <summary>The services the app asks for; later parts of the stand-in add theirs.</summary>
    public static partial class SystemServices
    {
        static readonly Dictionary<string, Func<Phone, Java.Lang.Object>> factories = new Dictionary<string, Func<Phone, Java.Lang.Object>>();
        public static void Register(string name, Func<Phone, Java.Lang.Object> factory) => factories[name] = factory;
        public static Java.Lang.Object Get(Phone phone, string name)
        {
            EnsureRegistered();
            return factories.TryGetValue(name, out var f) ? f(phone) : null;
        }
        static bool registered;
        static void EnsureRegistered()
        {
            if (registered) return;
            registered = true;
            foreach (var m in typeof(SystemServices).GetMethods(BindingFlags.NonPublic | BindingFlags.Static).Where(m => m.Name.StartsWith("Register") && m.GetParameters().Length == 0))
                m.Invoke(null, null);
        }
    }
}

// Stand-in for Android.App.ActivityManager (Mono.Android): the app's own process, in the foreground
// while the console shows one of its screens.
using System.Collections.Generic;

namespace Android.App
{
    public enum Importance { Foreground = 100, Visible = 200, Service = 300, Cached = 400, Gone = 1000 }

    public partial class ActivityManager : Java.Lang.Object
    {
        readonly Host.Phone phone;
        public ActivityManager(Host.Phone phone) { this.phone = phone; }

        public IList<RunningAppProcessInfo> RunningAppProcesses => new List<RunningAppProcessInfo>
        {
            new RunningAppProcessInfo { Importance = phone.Top != null ? Importance.Foreground : Importance.Cached, PkgList = new[] { Host.Phone.PackageName } },
        };

        /// <summary>
        /// maxNum is ignored, so the list always holds exactly one task, whose TopActivity is null
        /// while no screen is shown. Android returns at most maxNum tasks.
        /// </summary>
        public IList<RunningTaskInfo> GetRunningTasks(int maxNum) => new List<RunningTaskInfo>
        {
            new RunningTaskInfo { TopActivity = phone.Top == null ? null : new Android.Content.ComponentName { PackageName = Host.Phone.PackageName, ClassName = phone.Top.GetType().FullName } },
        };

        public partial class RunningAppProcessInfo : Java.Lang.Object
        {
            public Importance Importance { get; set; }
            public string[] PkgList { get; set; }
        }

        public partial class RunningTaskInfo : Java.Lang.Object
        {
            public Android.Content.ComponentName TopActivity { get; set; }
        }
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterActivityManager() => Register(Android.Content.Context.ActivityService, p => new Android.App.ActivityManager(p));
    }
}

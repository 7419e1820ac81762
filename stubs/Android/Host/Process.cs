// Part of the Android stand-in: the app's process ends (Java's System.exit). As on Android, the task's
// top activity (one the app has just started, e.g. to restart itself) comes back in a new process.
using System.Linq;

namespace Host
{
    public partial class Phone
    {
        public void ExitProcess(int status)
        {
            var pending = Stack.LastOrDefault(a => !a.IsFinishing)?.Intent;
            KillApp();
            if (pending == null) return;
            Exited = false;
            Log("(앱 다시 시작)");
            StartActivity(null, new Android.Content.Intent(pending), -1);
        }
    }
}

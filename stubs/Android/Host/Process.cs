// Part of the Android stand-in: the app's process ends (Java's System.exit). Its screens close; when one
// was showing, the app comes back from its launcher, as Android restarts the task in a new process.
using System.Linq;

namespace Host
{
    public partial class Phone
    {
        public void ExitProcess(int status)
        {
            bool showing = Stack.Any(a => !a.IsFinishing);
            KillApp();
            if (!showing || Launcher == null) return;
            Exited = false;
            Log("(앱 다시 시작)");
            StartActivity(null, new Android.Content.Intent(Android.App.Application.Context, Launcher), -1);
        }
    }
}

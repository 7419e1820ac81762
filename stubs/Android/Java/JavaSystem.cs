// Stand-in for Java.Lang.JavaSystem (Mono.Android): Exit ends the app's process, which is the phone's
// app, not the console.
namespace Java.Lang
{
    public static partial class JavaSystem
    {
        public static void Exit(int status)
        {
            if (Host.Phone.Current == null) System.Environment.Exit(status);
            else Host.Phone.Current.ExitProcess(status);
        }
    }
}

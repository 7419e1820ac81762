// Stand-in for Android.Views.InputMethods.InputMethodManager (Mono.Android): the console has no soft
// keyboard; the manager only keeps whether one would be showing.
using System;

namespace Android.Views.InputMethods
{
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    public partial class InputMethodManager : Java.Lang.Object
    {
        public static bool Showing { get; private set; }
        public bool ShowSoftInput(View view, ShowFlags flags) { Showing = true; return true; }
        /// <summary>
        /// Both flag arguments are ignored and the state simply flips, whereas Android's toggle
        /// takes the flags into account.
        /// </summary>
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => Showing = !Showing;
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { Showing = false; return true; }
    }
}

namespace Host
{
    public static partial class SystemServices
    {
        static void RegisterInputMethod() => Register(Android.Content.Context.InputMethodService, p => new Android.Views.InputMethods.InputMethodManager());
    }
}

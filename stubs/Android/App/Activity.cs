// Stand-in for Android.Content.Context, Android.App.Application/Activity and AppCompatActivity: the
// lifecycle is driven by Host.Phone, which plays the OS.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
        public const string PowerService = "power";
        public const string InputMethodService = "input_method";
        public const string VibratorService = "vibrator";
        public const string NotificationService = "notification";
        public const string ConnectivityService = "connectivity";
        public const string WifiService = "wifi";
        public const string TelephonyService = "phone";

        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual string PackageName => Host.Phone.PackageName;
        /// <summary>
        /// Every context here gets the one shared Resources.System object. On Android,
        /// Resources.System holds only the system's own resources, and an activity's Resources also
        /// holds the app's.
        /// </summary>
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Java.Lang.Object GetSystemService(string name) => Host.Phone.Current?.SystemService(name);
        public virtual void StartActivity(Intent intent) => Host.Phone.Current.StartActivity(this, intent, -1);
        /// <summary>
        /// Each registered handler runs synchronously inside this call, in order. Android's
        /// sendBroadcast returns at once and delivers the broadcast later.
        /// </summary>
        public virtual void SendBroadcast(Intent intent) { foreach (var h in Host.Phone.Broadcasting) h(intent); }
        public virtual string GetString(int resId) => Host.Phone.Current.ResourceString(resId);
    }

    public partial class ContextWrapper : Context { }
    public partial class ComponentName : Java.Lang.Object { }

    public partial class ContentResolver : Java.Lang.Object
    {
        public static readonly ContentResolver Instance = new ContentResolver();
    }

    public interface IDialogInterface
    {
    }
}

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool Exported { get; set; }
        public string Name { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
    }

    public partial class Application : ContextWrapper
    {
        static Application context;
        public static new Context Context => context ??= new Application();
        public static System.Threading.SynchronizationContext SynchronizationContext => Android.OS.UiSynchronizationContext.Instance;
        public override Context ApplicationContext => this;
    }

    public partial class Activity : ContextWrapper
    {
        public Intent Intent { get; set; }
        public virtual string Title { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }
        internal View content;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;
        internal int requestCode = -1;
        internal Activity caller;
        /// <summary>The fragments attached to it (its fragment manager's).</summary>
        internal readonly List<AndroidX.Fragment.App.Fragment> fragments = new List<AndroidX.Fragment.App.Fragment>();

        public Application Application => (Application)Application.Context;
        public View ContentView => content;
        public Window Window { get; } = new Window();
        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { calledResume = true; }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnRestart() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }

        // The host calls the lifecycle through these.
        internal void DoCreate(Bundle b) => OnCreate(b);
        internal void DoStart() => OnStart();
        // As Android's performResume: an OnResume that has not called base.OnResume when it returns fails.
        bool calledResume;
        internal void DoResume()
        {
            calledResume = false;
            OnResume();
            if (!calledResume) throw new Android.Util.SuperNotCalledException("Activity " + GetType().Name + " did not call through to super.onResume()");
        }
        internal void DoPause() => OnPause();
        internal void DoStop() => OnStop();
        internal void DoRestart() => OnRestart();
        internal void DoDestroy() => OnDestroy();
        internal void DoNewIntent(Intent i) => OnNewIntent(i);
        internal void DoActivityResult(int rc, Result res, Intent data) => OnActivityResult(rc, res, data);

        public virtual void SetContentView(int layoutResID) => content = Host.Inflater.Inflate(this, layoutResID, null);
        public virtual void SetContentView(View view) => content = view;
        public virtual T FindViewById<T>(int id) where T : View => content?.FindViewById<T>(id);
        public virtual View FindViewById(int id) => content?.FindViewById(id);

        public override void StartActivity(Intent intent) => Host.Phone.Current.StartActivity(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Host.Phone.Current.StartActivity(this, intent, requestCode);
        public virtual void Finish() => Host.Phone.Current.Finish(this);
        /// <summary>
        /// The stub only writes a line to the console and always returns true, whatever nonRoot is.
        /// Android really moves the task back, and when nonRoot is false it returns false for an
        /// activity that is not the task's root.
        /// </summary>
        public virtual bool MoveTaskToBack(bool nonRoot) { Host.Phone.Current.Log("(앱이 백그라운드로 이동)"); return true; }
        public void SetResult(Result resultCode) { this.resultCode = resultCode; resultData = null; }
        public void SetResult(Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }
    }
}

namespace AndroidX.Core.App
{
    public partial class ComponentActivity : Android.App.Activity { }
}

namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : AndroidX.Core.App.ComponentActivity { }
}

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity { }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4, Nosensor = 5 }
    public enum Permission { Granted = 0, Denied = -1 }
}

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }

}

namespace Android.Util
{
    public partial class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// The width and height are fixed at 1080 by 2280 pixels. On Android, DisplayMetrics
        /// reports the real screen.
        /// </summary>
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2280;
    }
}

namespace Android.Util
{
    public partial class SuperNotCalledException : System.Exception
    {
        public SuperNotCalledException(string message) : base(message) { }
    }
}

namespace Java.IO
{
}

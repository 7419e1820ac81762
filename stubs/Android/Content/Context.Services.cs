// Stand-in for Android.Content.Context/ComponentName and Activity.CurrentFocus (Mono.Android): the
// service names and the package manager the app's FuncSystem asks for.
namespace Android.Content
{
    public partial class Context
    {
        public const string LocationService = "location";
        public const string ActivityService = "activity";
        public virtual Android.Content.PM.PackageManager PackageManager => new Android.Content.PM.PackageManager();
    }

    public partial class ComponentName
    {
        public string PackageName { get; set; }
        public string ClassName { get; set; }
    }
}

namespace Android.Content.PM
{
    public partial class PackageManager : Java.Lang.Object
    {
        /// <summary>The launcher activity's intent, or null when the package has none (as Android).</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            var launcher = Host.Phone.Current?.Launcher;
            if (launcher == null || packageName != Host.Phone.PackageName) return null;
            return new Intent(Android.App.Application.Context, launcher);
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        /// <summary>The view with focus: the screen's content (the console gives no finer focus).</summary>
        public Android.Views.View CurrentFocus => content;
    }
}
